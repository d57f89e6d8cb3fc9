// 宝箱信息回复：界面信息和大奖ID
public class G2C_GetLotteryChestInfo
{
    /// <summary>
    /// Public, and replaced as a whole by the second constructor; the default constructor leaves an
    /// info unit with empty text.
    /// </summary>
    public G2C_LotteryChestInfoUnit kInfo = new G2C_LotteryChestInfoUnit();
    private uint mPrizeId;

    public G2C_GetLotteryChestInfo() { }

    public G2C_GetLotteryChestInfo(string info, uint prizeId)
    {
        kInfo = new G2C_LotteryChestInfoUnit(info);
        mPrizeId = prizeId;
    }

    public uint GetPrizeId()
    {
        return mPrizeId;
    }
}
