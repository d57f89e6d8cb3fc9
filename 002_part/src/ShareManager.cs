public class ShareManager
{
    private static ShareManager mInstance = null;
    public static ShareManager Instance()
    {
        if (mInstance == null) mInstance = new ShareManager();
        return mInstance;
    }
    public void Initialize() { }
    public void FinishShareToWX() { }
}
