public class G2C_LotteryChestInfoUnit
{
    public string GetInfo() { return default; }
}
