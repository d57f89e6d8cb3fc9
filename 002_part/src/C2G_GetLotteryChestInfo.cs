// 请求宝箱信息
public class C2G_GetLotteryChestInfo
{
}
