public class MouthSignInManager
{
    private static MouthSignInManager mInstance = null;
    public static MouthSignInManager Instance()
    {
        if (mInstance == null) mInstance = new MouthSignInManager();
        return mInstance;
    }
    public void Initialize() { }
}
