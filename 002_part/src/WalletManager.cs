/*
 * Holds the player's gold and gem counts, stores them in PlayerSettingsManager and tells every
 * registered IWallet listener after each change. Gold can be bought through PurchaseManager order
 * codes. It can also be bought with gems, either at a price computed by Exchange (TryExchangeGold,
 * then the dialog's ExchangeGem callback, then ExchangeToGold) or as a fixed package from the
 * exchange XML (ExChangeGoldMeal). It also keeps the first-purchase, double-reward and
 * age-agreement flags. BeginNotify and EndNotify bracket each listener loop, so listeners that
 * unregister during a callback are removed only after the loop ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class WalletManager
{
    [System.NonSerialized]
    private const string IS_AGREE_AGE = "Wallet_Is_Agree_Age";
    [System.NonSerialized]
    private const string WALLET_DATA_KEY = "Wallet_Count";
    [System.NonSerialized]
    private const string GEM_DATA_KEY = "Gem_Count";
    [System.NonSerialized]
    private const string FRIST_PURCHASE = "Frist_Purchase_T";
    [System.NonSerialized]
    private const string CONFIG_PATH = "config/Wallet/PurchaseList.csv";
    [System.NonSerialized]
    private const string EXCHANGE_CONFIG_PATH = "config/Purchase/ExchangeData";
    [System.NonSerialized]
    private const string DOUBLE_REWARD = "DOUBLE_REWARD";
    [System.NonSerialized]
    private const float EXCHANGE_RATE_A = 0.0001f;
    [System.NonSerialized]
    private const float EXCHANGE_RATE_D = 1f;
    [System.NonSerialized]
    private const float EXCHANGE_RATE_E = 0.805f;
    /// <summary>
    /// Exchange prices gold with three different formulas: amounts up to EXCHANGE_LINE_A, amounts
    /// between the two lines, and amounts from EXCHANGE_LINE_B up.
    /// </summary>
    [System.NonSerialized]
    private const float EXCHANGE_LINE_A = 600000f;
    [System.NonSerialized]
    private const float EXCHANGE_LINE_B = 4200000f;
    [System.NonSerialized]
    public const float PURCHASE_DISCOUNT = 0.8f;
    [System.NonSerialized]
    private static readonly float EXCHANGE_RATE_B = -5.625E-08f;
    [System.NonSerialized]
    private static readonly float EXCHANGE_RATE_C = 0.03375f;
    /////////////////////////////////////////////////////////////
    //static WalletManager
    [System.NonSerialized]
    private static WalletManager mInstance;


    //member
    private List<IWallet> mNotifyList;   
    /// <summary>
    /// Listeners that asked to unregister while a notification loop was running; EndNotify removes
    /// them.
    /// </summary>
    private List<IWallet> mPendingDelList;

    /// <summary>
    /// True between BeginNotify and EndNotify; it makes UnRegisterNotify defer instead of changing
    /// mNotifyList mid-loop.
    /// </summary>
    private bool mLockNotify;
    private uint mCurMoney;
    private uint mCurGem;
    /// <summary>
    /// The first purchase is still available while this equals 3284915; SetCanFirstPurchase(0)
    /// clears it.
    /// </summary>
    private int mFristPurchase;
    private int mDoubleReward;
    private bool mIsAgreeAge;

    private PurchaseMoneyArray mPurchaseArray;
    private ExchangeDataUnit mCurrentExchangeDataUnit;
    private Dictionary<int, ExchangeDataUnit> mExchangeDataDict;

    
    /////////////////////////////////////////////////////////////
    
    public WalletManager()
    {
        mNotifyList = new List<IWallet>();
        mPendingDelList = new List<IWallet>();
        mFristPurchase = 3284915;
        mDoubleReward = 2195484;
        mExchangeDataDict = new Dictionary<int, ExchangeDataUnit>();

        // Exchange packages and saved counts load first; the flags then take their saved values,
        // falling back to the same defaults set above when no value is stored.
        LoadExchangeData();
        LoadSaveData();
        mFristPurchase = PlayerSettingsManager.Instance().GetInt(FRIST_PURCHASE, 3284915);
        mDoubleReward = PlayerSettingsManager.Instance().GetInt(DOUBLE_REWARD, 2195484);
        mIsAgreeAge = PlayerSettingsManager.Instance().GetBoolean(IS_AGREE_AGE, false);  
    }
    
    /// <summary>
    /// Created on first use, which is when the exchange config and saved settings are read.
    /// </summary>
    public static WalletManager Instance()
    {
        if( mInstance == null )
            mInstance = new WalletManager();
        return mInstance;
    }

    /// <summary>
    /// With doSave false, the choice lives only in memory; the constructor reads the saved value on
    /// the next start.
    /// </summary>
    public virtual void SetIsAgreeAge(bool isAgree, bool doSave)
    {
        mIsAgreeAge = isAgree;

        if(doSave)
        {
            PlayerSettingsManager.Instance().SetBoolean(IS_AGREE_AGE, isAgree);
            PlayerSettingsManager.Instance().Save();
        }
    }

    public virtual bool GetIsAgreeAge()
    {
        return mIsAgreeAge;
    }
    
    public virtual bool CanFristPurchase()
    {
        return mFristPurchase == 3284915;
    }

    public virtual bool CanDoubleReward()
    {
        return false;
    }

    public virtual void OrderDoubleReward()
    {
        PurchaseManager.Instance().OrderItem(30002);
    }

    /// <summary>
    /// Clears the flag, saves it at once, shows two toasts and informs PrivilegeManager.
    /// </summary>
    public virtual void DoubleReward()
    {
        mDoubleReward = 0;
        PlayerSettingsManager.Instance().SetInt(DOUBLE_REWARD, mDoubleReward);
        PlayerSettingsManager.Instance().Save();
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10003));
        PrivilegeManager.Instance().NotifyPurchaseDoubleReward(true);
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1206));
    }
    
    /// <summary>
    /// Duplicates are ignored. Because the notify loops index the live list, a listener added
    /// during a callback is called in that same loop.
    /// </summary>
    public virtual void RegisterNotify(IWallet notify)
    {
        if(!this.mNotifyList.Contains(notify))
            this.mNotifyList.Add(notify);
    }
    
    public virtual void UnRegisterNotify(IWallet notify)
    {
        if(!this.mLockNotify)
        {
            if( this.mNotifyList.Contains(notify) )
                this.mNotifyList.Remove(notify);
        }
        else if( !this.mPendingDelList.Contains(notify) )
            this.mPendingDelList.Add(notify);

    }
    
    public virtual uint GetCurrMoney()
    {
        return this.mCurMoney;
    }

    public virtual void PurchaseMoneyAddition(int addition)
    {
        // A first purchase clears the first-purchase flag instead of showing the amount toast;
        // gold is added either way.
        if (CanFristPurchase())
        {
            this.SetCanFirstPurchase(0);
            ActivityManager.Instance().RefreshStateByType(EActivityType.FirstPay);
        }
        else
        {
            SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1054), new int[]{
		addition}));
        }

        this.MoneyAddition(addition);

        // Task
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Buy, 1, (uint)addition);
    }
    
    public virtual void MoneyAddition(int addition)
    {
        // The sum is taken in long and cast back to uint, so 100 plus -30 gives 70.
        this.mCurMoney = (uint)((long)(int)this.mCurMoney + (long)addition);
        this.ChangeMoney(this.mCurMoney);
        // Negative additions count as spending: achievements and tasks receive the positive
        // amount, with task argument 1 here where GemAddition passes 2.
        if(addition < 0)
        {
            AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPay, (uint)(-addition));
            TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Use, 1, (uint)(-addition));
        }

    }
    
    /// <summary>
    /// Sets the absolute amount, writes both counts to settings, then calls every listener with the
    /// value cast to int.
    /// </summary>
    public virtual void ChangeMoney(uint curCount)
    {
        this.mCurMoney = curCount;
        this.SaveMoney();
        this.BeginNotify();
        for(int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnChangeWallet((int)this.mCurMoney);
        this.EndNotify();
    }

    public virtual void PurchaseMoney()
    {
        // Opens the gem page on its money pad only when the page exists and is not already
        // showing.
        UipBuyGems buyGem = Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyGems)) as UipBuyGems;
        if (buyGem != null && !buyGem.IsVisible())
        {
            buyGem.switchToMoneyPad();
            buyGem.ShowModal();
        }
    }

    public virtual void PurchaseOrderMoney(int orderCode)
    {
        PurchaseManager.Instance().OrderItem(orderCode);
    }

    public virtual void PurchaseGem()
    {
        // Until the player accepts the age notice, a warning dialog appears first, and its OK
        // button runs PopBuyGem.
        if (!mIsAgreeAge)
        {
            CallSysDialog diagData = new CallSysDialog();
            diagData.mTitle = GameMessageManager.Instance().GetString(1304);
            diagData.mText = GameMessageManager.Instance().GetString(1305);
            diagData.mOKText = GameMessageManager.Instance().GetString(1020);
            diagData.mOKCallBack = PopBuyGem;
            SystemCaller.Instance().CreateWarningDialog(diagData);
        }
        else
        {
            UipBuyGems buyGem = Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyGems)) as UipBuyGems;
            if (buyGem != null && !buyGem.IsVisible())
                buyGem.ShowModal();
        }
    }

    private bool PopBuyGem(object obj)
    {
        // Accepting records and saves the agreement, so later calls to PurchaseGem skip the
        // warning.
        SetIsAgreeAge(true, true);
        UipBuyGems buyGem = Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyGems)) as UipBuyGems;
        if (buyGem != null && !buyGem.IsVisible())
            buyGem.ShowModal();
        return false;
    }
    
    public virtual uint GetCurrentGem()
    {
        return this.mCurGem;
    }

    public virtual bool TryExchangeGold(int targetGoldValue)
    {
        // Returns false when current gold already exceeds the target. When the two are equal,
        // deltaGold is 0 and the price is still raised to 1 gem below.
        if (GetCurrMoney() > targetGoldValue) return false;

        int deltaGold = (int)(targetGoldValue - GetCurrMoney());

        // Exchange already rounds up, and the int cast drops the extra fraction: for 5000 gold,
        // 0.5 becomes 1.5 in Exchange and then 1 here.
        int gemCost = (int)Exchange(deltaGold);

        if (gemCost < 1f)
            gemCost = 1;// Make it Full Gem!

        ExchangeDataUnit data = new ExchangeDataUnit();
        data.mDeltaGold = deltaGold;
        data.mExchangeGem = gemCost;

        CallSysDialog diagData = new CallSysDialog();
        diagData.mTitle = GameMessageManager.Instance().GetString(1144);
        diagData.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1145), new int[] { deltaGold});
        diagData.mOKText = gemCost.ToString();
        // The ExchangeDataUnit is carried in mObject, so ExchangeGem receives it when the player
        // confirms; cancelling runs NochangeGem, which reports failure to listeners.
        diagData.mObject = data;
        diagData.mOKCallBack = ExchangeGem;
        diagData.mCancelCallBack = NochangeGem;
        // If the exchange page is missing, no dialog is shown, but true is still returned.
        UipExchange ex = Singleton<UiManager>.Instance().GetUiPage(typeof(UipExchange)) as UipExchange;
        if (ex != null)
        {
            ex.SetupDialog(diagData);
        }
        return true;
    }

    public virtual void ExChangeGoldMeal(int meal)
    {
        // Unknown package ids are ignored.
        if (!mExchangeDataDict.ContainsKey(meal))
            return;

        ExchangeToGold(mExchangeDataDict[meal]);
    }

    private void SetCanFirstPurchase(int canFirst)
    {
        // Only a change to 0 is persisted and refreshes the first-pay activity; any other value is
        // set in memory only.
        if ((canFirst != mFristPurchase) && (canFirst == 0))
        {
            mFristPurchase = canFirst;
            ActivityManager.Instance().RefreshStateByType(EActivityType.FirstPay);
            PlayerSettingsManager.Instance().SetInt(FRIST_PURCHASE, mFristPurchase);
        }
        mFristPurchase = canFirst;
    }

    private bool NochangeGem(object obj)
    {
        NotifyExchangeGoldFailed();    
        return true;
    }

    private bool ExchangeGem(object obj)
    {
        // obj is expected to be the ExchangeDataUnit from TryExchangeGold; anything else returns
        // false without exchanging.
        if (RuntimeServices.ToBool(obj))
        {
            ExchangeDataUnit data = obj as ExchangeDataUnit;

            if (data == null)
            {
                DebugLog.Error("Missing ExchangeData!!!!!!!");
                return false;
            }
            else
            {
                ExchangeToGold(data);
                return true;
            }
        }
        return false;	
    }


    private int GetDeltaOrderCode(int targetGem)
    {
        // targetGem is compared with the current gems, so 50 against 20 asks GemCfgManager for a
        // package covering 30.
        int compareGem = (int)(targetGem - GetCurrentGem());
        return GemCfgManager.Instance().GetTheFitableMeal(compareGem);
    }



    private void ExchangeToGold(ExchangeDataUnit data)
    {
        // Gems are taken before gold is added, and both go through the usual change notifications.
        // When gems fall short, listeners hear of the failure and a dialog offers to buy gems.
        if (GetCurrentGem() >= data.mExchangeGem)
        {
            GemAddition(-data.mExchangeGem);
            MoneyAddition(data.mDeltaGold);
            NotifyExchangeGoldSuccess();
            Singleton<SoundManager>.Instance().PlayGuiSound(ESndUiSound.Purchase);
        }
        else
        {
            NotifyExchangeGoldFailed();
            CallSysDialog diagData = new CallSysDialog();
            diagData.mTitle = GameMessageManager.Instance().GetString(1132);
            diagData.mText = GameMessageManager.Instance().GetString(1146);
            diagData.mOKCallBack = delegate(object obj) { this.PurchaseGem(); return false; };
            SystemCaller.Instance().CreateSysDialog(diagData);
        }
    }
    
    public virtual void PurchaseGemAddition(int addition)
    {
        // A first gem purchase shows a dialog with the bought amount, clears the flag and doubles
        // the credit, so 100 becomes 200; later purchases just show a toast.
        if (CanFristPurchase())
        {
            CallSysDialog data = new CallSysDialog();
            data.mOKText = GameMessageManager.Instance().GetString(1020);
            data.mTitle = GameMessageManager.Instance().GetString(1052);
            data.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1053), new int[] { addition });
            SystemCaller.Instance().CreateWarningDialog(data);

            this.SetCanFirstPurchase(0);
            addition += addition;
            
        }
        else
        {
            SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(10000), new int[] {addition}));
        }
        
        this.GemAddition(addition);
    }

    public virtual void PurchaseGemAddition(int addition, string extraMsg)
    {
        // The extra toast reports the caller's amount, not the doubled first-purchase credit,
        // since addition is passed by value.
        PurchaseGemAddition(addition);
        SystemCaller.Instance().CreateToast(RuntimeServices.op_Addition(RuntimeServices.op_Addition(StringEx.ComposeString(GameMessageManager.Instance().GetString(10000), new int[] { addition }), "\n"), extraMsg));
    }
    
    public virtual void GemAddition(int addition)
    {
        // Same long arithmetic and spending bookkeeping as MoneyAddition; the callers here that
        // subtract, PurchaseOrderByGem and ExchangeToGold, check the balance first.
        this.mCurGem = (uint)((long)(int)this.mCurGem + (long)addition);
        this.ChangeGem(this.mCurGem);
        if(addition < 0)
        {
            AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_DiamondPay, (uint)(-addition));
            TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Use, 2, (uint)(-addition));
        }
    }
    
    /// <summary>
    /// Like ChangeMoney but for gems; SaveMoney writes both counts, so either change persists both.
    /// </summary>
    public virtual void ChangeGem(uint gemCount)
    {
        this.mCurGem = gemCount;
        this.SaveMoney();
        this.BeginNotify();
        for(int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnChangeGem((int)this.mCurGem);
        this.EndNotify();
    }

    public virtual void PurchaseOrderGem(int orderCode)
    {
        PurchaseManager.Instance().OrderItem(orderCode);
    }

    public virtual void PurchaseOrderByGem(int gemPay)
    {
        PurchaseOrderByGem(gemPay, null, null);
    }

    public virtual void PurchaseOrderByGem(int gemPay, __DialogCallback__ OKCallBack, __DialogCallback__ CancelCallBack)
    {
        // With enough gems, the cost is deducted at once; otherwise a real-money order for the
        // shortfall starts, and nothing is deducted here.
        if (GetCurrentGem() >= gemPay)
            GemAddition(-gemPay);
        else
            DoPurchase(gemPay, OKCallBack, CancelCallBack);
    }
    
    private void DoPurchase(int deltaGem)
    {
        DoPurchase(deltaGem, null, null);
    }

    private void DoPurchase(int deltaGem, __DialogCallback__ OKCallBack, __DialogCallback__ CancelCallBack)
    {
        int orderCode = GetDeltaOrderCode(deltaGem);
        IAPCodeUnit unit = PurchaseManager.Instance().GetIAPUnit(orderCode);
        // No order is placed when PurchaseManager has no IAP unit for the chosen code; the logged
        // error names that code.
        if (unit == null)
        {
            DebugLog.Error("Missing IAP Code-" + orderCode);
            return;
        }

        this.PurchaseOrderGem(orderCode);
    }

    private void NotifyExchangeGoldSuccess()
    {
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnExchangeGoldSuccess((int)this.mCurMoney);
        EndNotify();
    }

    private void NotifyExchangeGoldFailed()
    {
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnExchangeGoldFail();
        EndNotify();
    }

    private void NotifyGiveUPExchange()
    {
    }

    private float Exchange(float deltaGold)
    {
        // A negative gold amount costs nothing.
        if (deltaGold < 0)
            return 0 ;
        else
        {
            float gemValue = 0;

            // Piecewise price in gems. Up to 600000 gold it is 0.0001 per gold, so 600000 costs
            // 60. Between the lines it is (-5.625e-8·g + 1.03375)·g·0.0001, which also gives 60 at
            // 600000 and about 97.75 at 1000000. From 4200000 up it is 0.0001·g·0.805.
            if (deltaGold <= EXCHANGE_LINE_A)
			    gemValue = (EXCHANGE_RATE_A * deltaGold);
            else
            if( (deltaGold > EXCHANGE_LINE_A) && (deltaGold < EXCHANGE_LINE_B) )
            {
                gemValue =
                         ((( EXCHANGE_RATE_B * deltaGold) + EXCHANGE_RATE_C + EXCHANGE_RATE_D)
                      * deltaGold * EXCHANGE_RATE_A);
            }
            else
                gemValue =  (EXCHANGE_RATE_A * deltaGold * EXCHANGE_RATE_E);

            // A fractional result gets 1 added, so the caller's int cast yields the ceiling: 97.75
            // becomes 98.75 and then 98.
            int value = (int)gemValue;
            if (gemValue > value)
            {
                gemValue++;
            }

            return gemValue;
        }
    }
    
    /// <summary>
    /// Writes both counts, whichever one changed.
    /// </summary>
    private void SaveMoney()
    {
        PlayerSettingsManager.Instance().SetUInt(WALLET_DATA_KEY, mCurMoney);
        PlayerSettingsManager.Instance().SetUInt(GEM_DATA_KEY, mCurGem);
    }
    
    private void LoadSaveData()
    {
        mCurMoney = PlayerSettingsManager.Instance().GetUInt(WALLET_DATA_KEY);
        mCurGem = PlayerSettingsManager.Instance().GetUInt(GEM_DATA_KEY);
    }
    private void BeginNotify()
    {
        mLockNotify = true;
    }
    /// <summary>
    /// The lock is dropped first, then deferred removals are applied and the pending list emptied.
    /// </summary>
    private void EndNotify()
    {
        mLockNotify = false;
        if(mPendingDelList.Count > 0)
        {
            for(int i = 0; i < mPendingDelList.Count; i++)
            {
                if(mNotifyList.Contains(mPendingDelList[i]))
                    mNotifyList.Remove(mPendingDelList[i]);
            }
            
            mPendingDelList.Clear();
        }
    }
    //////////////////////////////////////////////////////////////////////
    private void LoadExchangeData()
    {
        ConfigXml pConfig = new ConfigXml(EXCHANGE_CONFIG_PATH);

        // Each Exchange node becomes a package keyed by its actionId; a repeated actionId makes
        // Dictionary.Add throw ArgumentException.
        while (pConfig.FindChildNode("Exchange"))
        {
            ExchangeDataUnit data = new ExchangeDataUnit();
            int actionId = pConfig.GetChildAttrib_Int("actionId");
            data.mExchangeGem = pConfig.GetChildAttrib_Int("gemCount");
            data.mDeltaGold = pConfig.GetChildAttrib_Int("goldCount");
            mExchangeDataDict.Add(actionId, data);
        }
    }
}
