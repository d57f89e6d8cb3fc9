public class DebugManager
{
    private static DebugManager mInstance = null;
    public static DebugManager Instance()
    {
        if (mInstance == null) mInstance = new DebugManager();
        return mInstance;
    }
    public void Initialize() { }
}
