// 请求领奖名单
public class C2G_WinnerList
{
}
