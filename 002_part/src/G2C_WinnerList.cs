// 领奖名单回复：已领取大赛奖励的玩家名字
public class G2C_WinnerList
{
    /// <summary>
    /// An empty array by default; the constructor stores the given array reference.
    /// </summary>
    private string[] mNames = new string[0];

    public G2C_WinnerList() { }

    public G2C_WinnerList(string[] names)
    {
        mNames = names;
    }
}
