public class C2G_GetLotteryChestInfo
{
}
