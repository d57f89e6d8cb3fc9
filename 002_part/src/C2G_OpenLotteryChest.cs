// 请求开宝箱：带上玩家当前现钞
public class C2G_OpenLotteryChest
{
    /// <summary>
    /// Unsigned, so the cash sent can never be negative.
    /// </summary>
    public uint unCoin;
}
