public class UiFramesCache
{
    private static UiFramesCache mInstance = null;
    public static UiFramesCache Instance()
    {
        if (mInstance == null) mInstance = new UiFramesCache();
        return mInstance;
    }
    public void Initialize() { }
}
