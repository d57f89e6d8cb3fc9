public class BgMusicPlayerManager
{
    private static BgMusicPlayerManager mInstance = null;
    public static BgMusicPlayerManager Instance()
    {
        if (mInstance == null) mInstance = new BgMusicPlayerManager();
        return mInstance;
    }
    public void OnChangeScene() { }
}
