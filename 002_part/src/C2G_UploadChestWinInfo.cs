public class C2G_UploadChestWinInfo
{
    public void SetMobileNum(string mobile) { }
}
