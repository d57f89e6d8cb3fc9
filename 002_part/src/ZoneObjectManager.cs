public class ZoneObjectManager
{
    private static ZoneObjectManager mInstance = null;
    public static ZoneObjectManager Instance()
    {
        if (mInstance == null) mInstance = new ZoneObjectManager();
        return mInstance;
    }
    public void Update(float deltaTime) { }
}
