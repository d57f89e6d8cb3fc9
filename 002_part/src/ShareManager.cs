/// <summary>
/// Sharing to a chat app: the device reports back (UiCommunicator.ShareWXBack) when a share finished.
/// </summary>
public class ShareManager
{
    private static ShareManager mInstance = null;

    private bool mInited = false;

    public static ShareManager Instance()
    {
        if (mInstance == null) mInstance = new ShareManager();
        return mInstance;
    }

    public void Initialize()
    {
        mInited = true;
    }

    /// <summary>
    /// This is reached from the device's share callback and only logs; no reward is given here.
    /// </summary>
    public void FinishShareToWX()
    {
        DebugLog.Log("Share finished");
    }
}
