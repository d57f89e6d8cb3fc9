public class IAPCodeUnit
{
    public string mCode;
    public string mPlatformCode;
    public int mAction;
    public string mValue;
    public string mDesc;
    public int mVal;
    public int mGiveCoin;
    public int mGiveGem;
}
