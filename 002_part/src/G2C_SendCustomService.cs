public class G2C_SendCustomService
{
}
