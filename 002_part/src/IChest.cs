// 宝箱通知：宝箱数据刷新、上传手机号码、放弃上传
public interface IChest
{
    /// <summary>
    /// Implementers get these calls with no arguments, so any chest data must be read elsewhere.
    /// </summary>
    void OnRefreshChest();
    void OnUploadPhoneNum();
    void OnGiveUpUploadPhoneNum();
}
