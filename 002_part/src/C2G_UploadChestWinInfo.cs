// 上传宝箱中奖联系方式
public class C2G_UploadChestWinInfo
{
    private string mMobile = string.Empty;

    /// <summary>
    /// Set after construction; until then GetMobileNum returns the empty string.
    /// </summary>
    public void SetMobileNum(string mobile)
    {
        mMobile = mobile;
    }

    public string GetMobileNum()
    {
        return mMobile;
    }
}
