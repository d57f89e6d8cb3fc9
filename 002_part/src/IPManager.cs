// 服务器地址：读 config/IPConfig（<CONFIG><SERVER IP=".." Port=".."/></CONFIG>）
public class IPManager
{
    private const string IP_CONFIG = "config/IPConfig";

    private static IPManager mInstance = null;

    /// <summary>
    /// These defaults stay when the config is missing or lacks a node, because LoadConfig returns
    /// early at each failed step.
    /// </summary>
    private string mIP = "127.0.0.1";
    private int mPort = 0;

    public static IPManager Instance()
    {
        if (mInstance == null) mInstance = new IPManager();
        return mInstance;
    }

    /// <summary>
    /// The constructor is public, so instances can be made beside the singleton, and each one reads
    /// the config again.
    /// </summary>
    public IPManager()
    {
        LoadConfig();
    }

    public string GetIP()
    {
        return mIP;
    }

    public int GetPort()
    {
        return mPort;
    }

    // 改指向的服务器（测试用）
    public void SetServer(string ip, int port)
    {
        // Overrides the loaded values for this instance only; nothing is written back to the
        // config.
        mIP = ip;
        mPort = port;
    }

    private void LoadConfig()
    {
        ConfigXml configXml = new ConfigXml(IP_CONFIG);
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("CONFIG")) return;
        if (!configXml.IntoNode()) return;
        if (!configXml.FindNode("SERVER")) return;
        // Once SERVER is found, the IP is replaced by whatever GetAttrib returns, and 0 is passed
        // as the port's fallback.
        mIP = configXml.GetAttrib("IP");
        mPort = configXml.GetAttrib_Int("Port", 0);
    }
}
