public class PropManager
{
    private static PropManager mInstance = null;
    public static PropManager Instance()
    {
        if (mInstance == null) mInstance = new PropManager();
        return mInstance;
    }
    public void Initialize() { }
    public void Update(float deltaTime) { }
}
