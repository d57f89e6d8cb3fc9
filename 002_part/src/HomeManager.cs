public class HomeManager
{
    private static HomeManager mInstance = null;
    public static HomeManager Instance()
    {
        if (mInstance == null) mInstance = new HomeManager();
        return mInstance;
    }
    public void SetShowRaidTip(bool show) { }
    public bool IsShowRaidTip() { return default; }
}
