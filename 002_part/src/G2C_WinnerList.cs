public class G2C_WinnerList
{
}
