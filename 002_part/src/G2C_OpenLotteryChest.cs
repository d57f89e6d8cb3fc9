// 开宝箱回复：扣费后的现钞、中奖说明、奖品ID
public class G2C_OpenLotteryChest
{
    private uint mCoin;
    private string mWinDest = string.Empty;
    /// <summary>
    /// A signed int, unlike the uint prize id of the chest info reply; it is 0 when the default
    /// constructor is used.
    /// </summary>
    private int mRewardId;

    public G2C_OpenLotteryChest() { }

    public G2C_OpenLotteryChest(uint coin, string winDest, int rewardId)
    {
        mCoin = coin;
        mWinDest = winDest;
        mRewardId = rewardId;
    }

    public uint GetCoin()
    {
        return mCoin;
    }

    public string GetWinDest()
    {
        return mWinDest;
    }

    public int GetRewardId()
    {
        return mRewardId;
    }
}
