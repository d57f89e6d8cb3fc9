// 排行榜回复：玩家自己的名次、最好成绩、名字、手机号，以及大赛限时（百分之一秒）
public class G2C_TopList
{
    private uint mRank;
    private uint mScore;
    /// <summary>
    /// Stored as received; no unit conversion happens here, so GetRaceTime hands callers the raw
    /// server value.
    /// </summary>
    private uint mRaceTime;
    private string mName = string.Empty;
    private string mMobile = string.Empty;

    public G2C_TopList() { }

    /// <summary>
    /// Stores the values in parameter order; name and mobile become null if null is passed,
    /// although the defaults are empty strings.
    /// </summary>
    public G2C_TopList(uint rank, uint score, uint raceTime, string name, string mobile)
    {
        mRank = rank;
        mScore = score;
        mRaceTime = raceTime;
        mName = name;
        mMobile = mobile;
    }

    public uint GetRank()
    {
        return mRank;
    }

    public uint GetScore()
    {
        return mScore;
    }

    public uint GetRaceTime()
    {
        return mRaceTime;
    }

    public string GetName()
    {
        return mName;
    }

    public string GetMobile()
    {
        return mMobile;
    }
}
