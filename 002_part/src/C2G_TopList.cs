// 请求排行榜
public class C2G_TopList
{
}
