/// <summary>
/// Debug switches, started once by the root: takes the root's IsDebug flag.
/// </summary>
public class DebugManager
{
    private static DebugManager mInstance = null;

    private bool mIsDebug = false;

    public static DebugManager Instance()
    {
        if (mInstance == null) mInstance = new DebugManager();
        return mInstance;
    }

    public void Initialize()
    {
        // Stays false when the root is not loaded yet, so an early Initialize leaves debug off.
        mIsDebug = HotBloodRacing.IsLoadInstance() && HotBloodRacing.Instance().IsDebug;
    }
}
