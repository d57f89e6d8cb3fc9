public class C2G_TopList
{
}
