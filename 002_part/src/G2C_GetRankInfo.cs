public class G2C_GetRankInfo
{
    public uint GetMapId() { return default; }
    public uint GetKindId() { return default; }
    public uint GetCarId() { return default; }
    public uint GetLaps() { return default; }
    public string GetInfo() { return default; }
    public string GetTitle() { return default; }
    public bool HasAwardNotGet() { return default; }
    public uint GetPreRank() { return default; }
    public void SetGetAward(bool got) { }
}
