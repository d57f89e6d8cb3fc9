// 请求大赛信息
public class C2G_GetRankInfo
{
}
