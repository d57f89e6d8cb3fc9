public class RaidManager
{
    private static RaidManager mInstance = null;
    public static RaidManager Instance()
    {
        if (mInstance == null) mInstance = new RaidManager();
        return mInstance;
    }
    public void Update(float deltaTime) { }
}
