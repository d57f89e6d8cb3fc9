public class G2C_GetRankAward
{
    public uint unAwardCoin;
    public uint unAwardDiamond;
    public uint[] caItemID;
    public uint[] caItemCnt;
    public string GetGiftName() { return default; }
}
