// 请求领取大赛奖励
public class C2G_GetRankAward
{
}
