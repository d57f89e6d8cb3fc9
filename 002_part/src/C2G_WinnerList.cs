public class C2G_WinnerList
{
}
