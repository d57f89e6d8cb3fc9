public class ConfigXml
{
    public ConfigXml() { }
    public ConfigXml(string path) { }
    public bool IsValid() { return default; }
    public bool FindNode(string name) { return default; }
    public bool IntoNode() { return default; }
    public void OutNode() { }
    public string GetData() { return default; }
    public uint GetData_UInt(uint defaultVal) { return default; }
    public string GetAttrib(string name) { return default; }
    public int GetAttrib_Int(string name) { return default; }
    public int GetAttrib_Int(string name, int defaultVal) { return default; }
    public uint GetAttrib_UInt(string name, uint defaultVal) { return default; }
    public float GetAttrib_Float(string name, float defaultVal) { return default; }
    public bool FindChildNode(string name) { return default; }
    public string GetChildData() { return default; }
    public string GetChildAttrib(string name) { return default; }
    public int GetChildAttrib_Int(string name) { return default; }
    public void Close() { }
}
