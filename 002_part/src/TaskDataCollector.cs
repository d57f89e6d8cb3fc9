/// <summary>
/// Gathers the player's deeds that tasks count (currency bought or used, props bought) and hands
/// them to the task manager.
/// </summary>
public class TaskDataCollector
{
    private static TaskDataCollector mInstance = null;
    public static TaskDataCollector Instance()
    {
        if (mInstance == null) mInstance = new TaskDataCollector();
        return mInstance;
    }

    public void IncAndSynTaskData(ETaskDataType type, int subType, uint inc)
    {
        // This passes straight through; the task manager saves and notifies only when some task
        // counted the deed.
        TaskManager.Instance().OnIncTaskData(type, subType, inc);
    }
}
