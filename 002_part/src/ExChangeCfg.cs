/// <summary>
/// One row of the exchange table: what the server's item id (mOuterId) gives: mItemType 1 prop,
/// 2 car, 3 character, 5 pet, 6 car fragments; mInnerId is the prop/car/character/pet id.
/// </summary>
public class ExChangeCfg
{
    /// <summary>
    /// Key the server sends; mItemType and mInnerId say what it gives.
    /// </summary>
    public int mOuterId;
    public int mItemType;
    public int mInnerId;
    public string mitemName = string.Empty;
}
