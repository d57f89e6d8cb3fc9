public class Csv
{
    public Csv() { }
    public Csv(string path) { }
    public bool CanRead() { return default; }
    public int ReadInt() { return default; }
    public uint ReadUInt() { return default; }
    public string ReadString() { return default; }
    public void NextLine() { }
    public void Close() { }
}
