/// <summary>
/// Race items; started once by the root. The item counts the player owns live in PlayerInfoManager.
/// </summary>
public class ItemManger
{
    private static ItemManger mInstance = null;

    private bool mInited = false;

    public static ItemManger Instance()
    {
        if (mInstance == null) mInstance = new ItemManger();
        return mInstance;
    }

    /// <summary>
    /// Only records that the root has started it; there is nothing to load.
    /// </summary>
    public void Initialize()
    {
        mInited = true;
    }
}
