public class ActivityManager
{
    private static ActivityManager mInstance = null;
    public static ActivityManager Instance()
    {
        if (mInstance == null) mInstance = new ActivityManager();
        return mInstance;
    }
    public void Initialize() { }
    public void Tick(float deltaTime) { }
    public void RefreshStateByType(EActivityType type) { }
    public void RegisterNotify(IActivity notify) { }
    public void UnRegisterNotify(IActivity notify) { }
    public void SetPageHideCallBack(IPageHideCallback callback) { }
    public uint GetWaitAcceptCount() { return default; }
    public void RequestAndShowActivity(IPageHideCallback callback) { }
}
