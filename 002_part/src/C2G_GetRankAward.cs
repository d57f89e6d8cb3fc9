public class C2G_GetRankAward
{
}
