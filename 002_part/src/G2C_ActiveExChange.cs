// CD-key 兑换回复：现钞、钻石、道具（外部ID与数量，按兑换表换算）
public class G2C_ActiveExChange
{
    public uint unAwardCoin;
    public uint unAwardDiamond;
    /// <summary>
    /// Both item arrays start empty rather than null, so a reply with no items can be looped over
    /// without a null check.
    /// </summary>
    public uint[] caItemID = new uint[0];
    public uint[] caItemCnt = new uint[0];
}
