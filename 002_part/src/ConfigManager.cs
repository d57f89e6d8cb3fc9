/// <summary>
/// General config, started once by the root. The tables the code reads each load through their own
/// managers (ConfigXml / Csv), so starting it only marks it ready.
/// </summary>
public class ConfigManager
{
    private static ConfigManager mInstance = null;

    private bool mInited = false;

    public static ConfigManager Instance()
    {
        if (mInstance == null) mInstance = new ConfigManager();
        return mInstance;
    }

    /// <summary>
    /// This only sets the flag, so calling it again changes nothing.
    /// </summary>
    public void Initialize()
    {
        mInited = true;
    }
}
