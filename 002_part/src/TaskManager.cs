public class TaskManager
{
    private static TaskManager mInstance = null;
    public static TaskManager Instance()
    {
        if (mInstance == null) mInstance = new TaskManager();
        return mInstance;
    }
    public void Initialize() { }
    public void Update(float deltaTime) { }
    public Task GetTaskFromBag(uint id) { return default; }
    public TaskCfg GetTaskCfg(uint id) { return default; }
    public void OnTaskAccepted(uint id) { }
    public void RegisterNotify(ITask notify) { }
    public void UnRegisterNotify(ITask notify) { }
    public uint GetCanAcceptCnt() { return default; }
    public bool IsTaskSysDisable() { return default; }
    public bool CheckIFPopTaskUI() { return default; }
    public void PopTaskUI() { }
}
