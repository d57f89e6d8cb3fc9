public class C2G_GetRankInfo
{
}
