/// <summary>
/// Maps of the quick match.
/// </summary>
public class QuickMatchManager
{
    private static QuickMatchManager mInstance = null;

    /// <summary>
    /// Starts false; UnlockAllMap turns it on, and no member of this class turns it off again.
    /// </summary>
    private bool mAllMapUnlocked = false;

    public static QuickMatchManager Instance()
    {
        if (mInstance == null) mInstance = new QuickMatchManager();
        return mInstance;
    }

    public void UnlockAllMap()
    {
        mAllMapUnlocked = true;
    }
}
