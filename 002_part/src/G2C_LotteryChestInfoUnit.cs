// 宝箱界面信息
public class G2C_LotteryChestInfoUnit
{
    /// <summary>
    /// Empty by default; the string constructor may store null, which GetInfo then returns as it
    /// is.
    /// </summary>
    private string mInfo = string.Empty;

    public G2C_LotteryChestInfoUnit() { }

    public G2C_LotteryChestInfoUnit(string info)
    {
        mInfo = info;
    }

    public string GetInfo()
    {
        return mInfo;
    }
}
