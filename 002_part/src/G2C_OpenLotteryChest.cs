public class G2C_OpenLotteryChest
{
    public uint GetCoin() { return default; }
    public string GetWinDest() { return default; }
    public int GetRewardId() { return default; }
}
