// 开关设置回复：是否显示兑换/大赛/活动，以及无需确认直接购买的礼包代码
public class G2C_GetGoods
{
    private bool mShowExchangeAndRankAndActivity;
    /// <summary>
    /// Starts as an empty array, so GetNoConfirmCodes returns non-null unless the second
    /// constructor is given null.
    /// </summary>
    private uint[] mNoConfirmCodes = new uint[0];

    public G2C_GetGoods() { }

    public G2C_GetGoods(bool showExchangeAndRankAndActivity, uint[] noConfirmCodes)
    {
        mShowExchangeAndRankAndActivity = showExchangeAndRankAndActivity;
        // Stores the caller's array reference itself, so later changes the caller makes to that
        // array show through GetNoConfirmCodes.
        mNoConfirmCodes = noConfirmCodes;
    }

    public bool IsShowExchangeAndRankAndActivity()
    {
        return mShowExchangeAndRankAndActivity;
    }

    public uint[] GetNoConfirmCodes()
    {
        return mNoConfirmCodes;
    }
}
