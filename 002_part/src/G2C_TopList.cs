public class G2C_TopList
{
    public uint GetRank() { return default; }
    public uint GetScore() { return default; }
    public uint GetRaceTime() { return default; }
    public string GetName() { return default; }
    public string GetMobile() { return default; }
}
