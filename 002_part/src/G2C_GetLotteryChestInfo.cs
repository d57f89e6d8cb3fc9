public class G2C_GetLotteryChestInfo
{
    public G2C_LotteryChestInfoUnit kInfo;
    public uint GetPrizeId() { return default; }
}
