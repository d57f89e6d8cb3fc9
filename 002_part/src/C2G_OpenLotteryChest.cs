public class C2G_OpenLotteryChest
{
    public uint unCoin;
}
