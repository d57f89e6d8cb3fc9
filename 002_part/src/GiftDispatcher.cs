public class GiftDispatcher
{
    private static GiftDispatcher mInstance = null;
    public static GiftDispatcher Instance()
    {
        if (mInstance == null) mInstance = new GiftDispatcher();
        return mInstance;
    }
    public void Initialize() { }
}
