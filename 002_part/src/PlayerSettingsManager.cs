using System.Collections.Generic;

public class PlayerSettingsManager
{
    private static PlayerSettingsManager mInstance = null;
    public static PlayerSettingsManager Instance()
    {
        if (mInstance == null) mInstance = new PlayerSettingsManager();
        return mInstance;
    }
    public uint GetUInt(string key) { return default; }
    public void SetUInt(string key, uint value) { }
    public int GetInt(string key, int defaultVal) { return default; }
    public void SetInt(string key, int value) { }
    public bool GetBoolean(string key, bool defaultVal) { return default; }
    public void SetBoolean(string key, bool value) { }
    public byte GetByte(string key, byte defaultVal) { return default; }
    public void SetByte(string key, byte value) { }
    public Dictionary<string, string> GetDictionary(string key, Dictionary<string, string> defaultVal, bool flag) { return default; }
    public void SetDictionary(string key, Dictionary<string, string> value) { }
    public void Save() { }
}
