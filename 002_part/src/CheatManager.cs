public class CheatManager
{
    private static CheatManager mInstance = null;
    public static CheatManager Instance()
    {
        if (mInstance == null) mInstance = new CheatManager();
        return mInstance;
    }
    public void GetGoods() { }
    public void UploadIAPCode(uint iapAction, uint moneyCount) { }
    public void UploadChestBag(int code) { }
    public void OrderChestBag(int code) { }
    public bool IsShowExchangeAndRankAndActivity() { return default; }
    public bool IsNoConfirm(int code) { return default; }
}
