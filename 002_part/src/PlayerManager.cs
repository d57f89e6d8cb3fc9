public class PlayerManager
{
    private static PlayerManager mInstance = null;
    public static PlayerManager Instance()
    {
        if (mInstance == null) mInstance = new PlayerManager();
        return mInstance;
    }
    public object GetHostPlayer() { return default; }
}
