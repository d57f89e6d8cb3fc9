// 大赛信息回复
public class G2C_GetRankInfo
{
    private uint mMapId;
    private uint mKindId;
    private uint mCarId;
    private uint mLaps;
    private string mInfo = string.Empty;
    private string mTitle = string.Empty;
    /// <summary>
    /// True once the award has been collected. The default constructor leaves it false, so
    /// HasAwardNotGet then reports an award pending.
    /// </summary>
    private bool mIsGetAward;
    private uint mPreRank;

    public G2C_GetRankInfo() { }

    /// <summary>
    /// The parameter order puts title before info, unlike the field order, so callers must pass
    /// them in this order.
    /// </summary>
    public G2C_GetRankInfo(uint mapId, uint kindId, uint carId, uint laps, string title, string info, bool isGetAward, uint preRank)
    {
        mMapId = mapId;
        mKindId = kindId;
        mCarId = carId;
        mLaps = laps;
        mTitle = title;
        mInfo = info;
        mIsGetAward = isGetAward;
        mPreRank = preRank;
    }

    public uint GetMapId()
    {
        return mMapId;
    }

    public uint GetKindId()
    {
        return mKindId;
    }

    public uint GetCarId()
    {
        return mCarId;
    }

    public uint GetLaps()
    {
        return mLaps;
    }

    public string GetInfo()
    {
        return mInfo;
    }

    public string GetTitle()
    {
        return mTitle;
    }

    // 有奖励未领取
    public bool HasAwardNotGet()
    {
        return !mIsGetAward;
    }

    public uint GetPreRank()
    {
        return mPreRank;
    }

    /// <summary>
    /// The only field that can change after construction; HasAwardNotGet returns the negation of
    /// what is set here.
    /// </summary>
    public void SetGetAward(bool got)
    {
        mIsGetAward = got;
    }
}
