/// <summary>
/// Hands out gifts; started once by the root. Gifts themselves come through PlayerInfoManager.
/// </summary>
public class GiftDispatcher
{
    private static GiftDispatcher mInstance = null;

    private bool mInited = false;

    public static GiftDispatcher Instance()
    {
        if (mInstance == null) mInstance = new GiftDispatcher();
        return mInstance;
    }

    public void Initialize()
    {
        mInited = true;
    }
}
