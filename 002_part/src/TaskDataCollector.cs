public class TaskDataCollector
{
    private static TaskDataCollector mInstance = null;
    public static TaskDataCollector Instance()
    {
        if (mInstance == null) mInstance = new TaskDataCollector();
        return mInstance;
    }
    public void IncAndSynTaskData(ETaskDataType type, int subType, uint inc) { }
}
