public interface IChest
{
    void OnRefreshChest();
    void OnUploadPhoneNum();
    void OnGiveUpUploadPhoneNum();
}
