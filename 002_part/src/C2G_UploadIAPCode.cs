// 上传计费记录
public class C2G_UploadIAPCode
{
    private uint mIAPAction;
    private uint mMoneyCount;

    public C2G_UploadIAPCode() { }

    /// <summary>
    /// CheatManager builds this from the values UploadIAPCode stored, at the moment its connection
    /// callback runs.
    /// </summary>
    public C2G_UploadIAPCode(uint iapAction, uint moneyCount)
    {
        mIAPAction = iapAction;
        mMoneyCount = moneyCount;
    }

    public uint GetIAPAction()
    {
        return mIAPAction;
    }

    public uint GetMoneyCount()
    {
        return mMoneyCount;
    }
}
