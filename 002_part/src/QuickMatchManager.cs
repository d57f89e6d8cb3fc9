public class QuickMatchManager
{
    private static QuickMatchManager mInstance = null;
    public static QuickMatchManager Instance()
    {
        if (mInstance == null) mInstance = new QuickMatchManager();
        return mInstance;
    }
    public void UnlockAllMap() { }
}
