public class ConfigManager
{
    private static ConfigManager mInstance = null;
    public static ConfigManager Instance()
    {
        if (mInstance == null) mInstance = new ConfigManager();
        return mInstance;
    }
    public void Initialize() { }
}
