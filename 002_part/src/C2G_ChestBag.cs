// 礼包代码：购买成功上传（CDT_UPLOAD_CHESTBAG）或下单（CDT_ORDER_CHESTBAG）
public class C2G_ChestBag
{
    /// <summary>
    /// Holds the bag code; CheatManager passes its int code cast to uint.
    /// </summary>
    private uint mCode;

    public C2G_ChestBag() { }

    public C2G_ChestBag(uint code)
    {
        mCode = code;
    }

    public uint GetCode()
    {
        return mCode;
    }
}
