using System.Collections.Generic;
using GooglePlay;

/// <summary>
/// Game-side logic of Google Play billing: a paid purchase of one of the game's products is
/// consumed, then each purchase result is handed to the listeners on the next Update.
/// </summary>
public class LogicGooglePlay
{
    public static LogicGooglePlay instance = new LogicGooglePlay();

    private List<IGooglePlayResult> mNotifyList;
    private IGooglePlayHelper mHelper;
    private List<BuyResult> mBuyResultList;

    public LogicGooglePlay()
    {
        mNotifyList = new List<IGooglePlayResult>();
        mHelper = null;
        mBuyResultList = new List<BuyResult>();
    }

    public void RegisterNotify(IGooglePlayResult notify)
    {
        // A listener registered twice is still called once per result.
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    public void SetHelper(IGooglePlayHelper helper)
    {
        mHelper = helper;
    }

    /// <summary>
    /// Hands out the results that came in since the last tick, in their order.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (mBuyResultList.Count <= 0)
        {
            return;
        }

        // The list is copied and cleared first, so a result added during a listener's call waits
        // for the next Update. It is not handed out twice.
        BuyResult[] results = mBuyResultList.ToArray();
        mBuyResultList.Clear();

        for (int i = 0; i < results.Length; ++i)
        {
            for (int j = 0; j < mNotifyList.Count; ++j)
            {
                mNotifyList[j].OnSDKResult(EGPCALLBACK_TYPE.BUY_RESULT, results[i].mSuccess, results[i].mSku);
            }
        }
    }

    /// <summary>
    /// A paid purchase: consumed when it is one of the game's products, else a failed result.
    /// </summary>
    public void OnPurchaseSucceeded(string sku, string jsonPurchaseInfo, string sign)
    {
        // With no helper set, every paid purchase is reported failed and is not consumed.
        if (null == mHelper || !mHelper.CheckIsProduct(sku))
        {
            DebugLog.Error(GetType(), "not a product: " + sku);
            AddBuyResult(false, sku);
            return;
        }

        // No result is added here; the success result comes only from OnConsumeSucceeded, once the
        // Java side has consumed it.
        AndroidGooglePlay.Instance().Consume(jsonPurchaseInfo, sign);
    }

    public void OnPurchaseFailed(string sku)
    {
        AddBuyResult(false, sku);
    }

    public void OnConsumeSucceeded(string sku)
    {
        AddBuyResult(true, sku);
    }

    private void AddBuyResult(bool success, string sku)
    {
        BuyResult result = new BuyResult();
        result.mSuccess = success;
        result.mSku = sku;
        mBuyResultList.Add(result);
    }

    private class BuyResult
    {
        public bool mSuccess;
        public string mSku;
    }
}
