/// <summary>
/// One IAP code of config/Purchase/IAP_CODE.
/// </summary>
public class IAPCodeUnit
{
    public string mCode;            // the product code ordered (sku)
    public string mPlatformCode;    // the platform the code is for
    public int mAction;             // what a paid bill gives (PurchaseManager's switch)
    public string mValue;           // price text shown
    public string mDesc;            // what is bought, shown
    public int mVal;                // money counted for the bill
    public int mGiveCoin;
    public int mGiveGem;
}
