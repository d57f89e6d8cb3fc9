/*
 * Runs in-app purchases: it loads the product table from an XML config into a dictionary keyed by
 * product code, places orders through the Google Play SDK or a self-test path, and turns returned
 * bill strings into rewards. OrderItem records each request in mListTargetIAPCode. A bill arriving
 * through ProcessBill is queued in mListIAPResult and applied only if its code is still marked as
 * sent. After that the order entry is cleared, listeners are told of success or failure, and
 * trading pauses for two seconds. Update sends orders that were held during that pause and uploads
 * processed bills in batches, while purchase and recharge totals persist through
 * PlayerSettingsManager.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class PurchaseManager : IGooglePlayResult, IGooglePlayHelper {
    /// <summary>
    /// Seconds that must pass after an applied bill before mCanTrade turns true again; Update
    /// measures this against real time since startup.
    /// </summary>
    private readonly float TRADE_BETWEEN_TIME;
    private readonly string UNLOCK_MAP_IAPCODE;
    /// <summary>
    /// Single shared instance, created on the first Instance() call.
    /// </summary>
    [NonSerialized] private static PurchaseManager mInstance;
    /// <summary>
    /// Listeners told of every purchase success or failure; RegisterNotify keeps them free of
    /// duplicates.
    /// </summary>
    private List<IPurchase> mNotifyList;
    /// <summary>
    /// Listeners unregistered while a notification loop runs; EndNotify removes them afterwards so
    /// mNotifyList does not change during the loop.
    /// </summary>
    private List<IPurchase> mPendingDelList;
    /// <summary>
    /// True between BeginNotify and EndNotify; while set, UnRegisterNotify defers removals.
    /// </summary>
    private bool mLockNotify;
    /// <summary>
    /// Product table keyed by each IAPUnit's element text, filled once by LoadXMLTable.
    /// </summary>
    private Dictionary<string, IAPCodeUnit> mDictIAPCode;
    /// <summary>
    /// Accepted bills waiting to be applied, handled head first by Process_BillResult().
    /// </summary>
    private List<IAPPair> mListIAPResult;
    /// <summary>
    /// Requested orders; mOrdered marks entries already sent to the store, while unsent ones wait
    /// for Update to send them after the trade pause.
    /// </summary>
    private List<IAPOrderCode> mListTargetIAPCode;
    private uint mPurchaseMoney;
    private byte mUnlockAllMap;
    private uint mReChargeGoldNum;
    private uint mReChargeGemNum;
    public readonly string PURCHASE_COUNT;
    public readonly string UNLOCK_ALL_MAP;
    public readonly string RECHARGE_GOLD_COUNT;
    public readonly string RECHARGE_GEM_COUNT;
    /// <summary>
    /// Real time of the last applied bill, the start of the trade pause.
    /// </summary>
    private float mLastProcessBillTime;
    /// <summary>
    /// False during the pause after an applied bill; orders made then are stored unsent.
    /// </summary>
    private bool mCanTrade;
    private string mPackageSignature;
    /// <summary>
    /// Applied bills waiting for a batched upload from Update.
    /// </summary>
    private List<UploadBillInfo> mBillInfoList;
    private readonly float mUploadInterval;
    /// <summary>
    /// Time gathered toward mUploadInterval while uploads are pending; reset to zero after each
    /// batch or whenever nothing is pending.
    /// </summary>
    private float mUploadTimePass;

    /// <summary>
    /// Loads the product table first, then reads the saved purchase total, unlock flag and recharge
    /// totals, so every counter starts from persisted values; the unlock flag defaults to 0 when
    /// unset.
    /// </summary>
    public PurchaseManager() {
        TRADE_BETWEEN_TIME = 2f;
        UNLOCK_MAP_IAPCODE = "1|1|1";
        mNotifyList = new List<IPurchase>();
        mPendingDelList = new List<IPurchase>();
        mDictIAPCode = new Dictionary<string, IAPCodeUnit>();
        mListIAPResult = new List<IAPPair>();
        mListTargetIAPCode = new List<IAPOrderCode>();
        PURCHASE_COUNT = "PurchaseCount";
        UNLOCK_ALL_MAP = "UnlockAllMap";
        RECHARGE_GOLD_COUNT = "RECHARGE_GOLD_COUNT";
        RECHARGE_GEM_COUNT = "RECHARGE_GEM_COUNT";
        mCanTrade = true;
        mBillInfoList = new List<UploadBillInfo>();
        mUploadInterval = 2f;
        LoadTable();
        mPurchaseMoney = PlayerSettingsManager.Instance().GetUInt(PURCHASE_COUNT);
        mUnlockAllMap = PlayerSettingsManager.Instance().GetByte(UNLOCK_ALL_MAP, (byte)0);
        mReChargeGoldNum = PlayerSettingsManager.Instance().GetUInt(RECHARGE_GOLD_COUNT);
        mReChargeGemNum = PlayerSettingsManager.Instance().GetUInt(RECHARGE_GEM_COUNT);
    }

    /// <summary>
    /// Creates the manager on the first call, which also loads the XML table and the saved
    /// counters.
    /// </summary>
    public static PurchaseManager Instance() {
        if (mInstance == null)
            mInstance = new PurchaseManager();
        return mInstance;
    }

    /// <summary>
    /// Hands this instance to LogicGooglePlay as both its result listener and its helper.
    /// </summary>
    public virtual void Initialize() {
        LogicGooglePlay.instance.RegisterNotify(this);
        LogicGooglePlay.instance.SetHelper(this);
    }

    public virtual void SetSignature(string str) {
        mPackageSignature = str;
    }

    public virtual string GetSignature() {
        return mPackageSignature;
    }

    /// <summary>
    /// Removes only the first entry for code that is already marked sent; unsent entries with the
    /// same code stay queued.
    /// </summary>
    private void ClearCode(string code) {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered) {
                mListTargetIAPCode.RemoveAt(i);
                break;
            }
    }

    /// <summary>
    /// Sets mOrdered on the first entry for code whose state differs from orderState; if every
    /// matching entry already has that state, nothing changes.
    /// </summary>
    private void UpdateCodeState(string code, bool orderState) {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered != orderState) {
                mListTargetIAPCode[i].mOrdered = orderState;
                break;
            }
    }

    /// <summary>
    /// True when some entry for code has been sent; Process_BillResult(string) rejects bills whose
    /// code fails this check.
    /// </summary>
    private bool IsOrderedCode(string code) {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered)
                return true;
        return false;
    }

    /// <summary>
    /// True when at least one order is still waiting to be sent.
    /// </summary>
    private bool IsVaildCode() {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (!mListTargetIAPCode[i].mOrdered)
                return true;
        return false;
    }

    /// <summary>
    /// Copies and removes the first unsent order so that OrderItem can add it again with a fresh
    /// state; returns null when nothing is waiting.
    /// </summary>
    private IAPOrderCode GetNotOrder() {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
            if (!mListTargetIAPCode[i].mOrdered) {
                IAPOrderCode ret = new IAPOrderCode(mListTargetIAPCode[i]);
                mListTargetIAPCode.RemoveAt(i);
                return ret;
            }
        return null;
    }

    public virtual uint GetPurchaseCount() {
        return mPurchaseMoney;
    }

    public virtual byte GetUnlockAllMap() {
        return mUnlockAllMap;
    }

    public virtual void SetUnlockAllMap(byte unlocked) {
        mUnlockAllMap = unlocked;
    }

    /// <summary>
    /// Adds a signed count to the purchase total through long arithmetic, then stores and saves it
    /// at once; for example 300 plus 50 stores 350, and a negative count lowers the total.
    /// </summary>
    public virtual void UpdatePurchaseMoney(int count) {
        mPurchaseMoney = (uint)((long)((int)mPurchaseMoney) + (long)count);
        PlayerSettingsManager.Instance().SetUInt(PURCHASE_COUNT, mPurchaseMoney);
        PlayerSettingsManager.Instance().Save();
    }

    public virtual uint GetTotalReChargeGold() {
        return mReChargeGoldNum;
    }

    /// <summary>
    /// Adds to the persisted gold recharge total and saves immediately.
    /// </summary>
    public virtual void UpdateReChargeGold(int count) {
        mReChargeGoldNum = (uint)((long)((int)mReChargeGoldNum) + (long)count);
        PlayerSettingsManager.Instance().SetUInt(RECHARGE_GOLD_COUNT, mReChargeGoldNum);
        PlayerSettingsManager.Instance().Save();
    }

    public virtual uint GetTotalReChargeGem() {
        return mReChargeGemNum;
    }

    /// <summary>
    /// Adds to the persisted gem recharge total and saves; the gem pack actions call it with the
    /// pack's gem reward.
    /// </summary>
    public virtual void UpdateReChargeGem(int count) {
        mReChargeGemNum = (uint)((long)((int)mReChargeGemNum) + (long)count);
        PlayerSettingsManager.Instance().SetUInt(RECHARGE_GEM_COUNT, mReChargeGemNum);
        PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// Adds a listener only once; registering the same object again is ignored.
    /// </summary>
    public virtual void RegisterNotify(IPurchase notify) {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    /// <summary>
    /// While a notification loop runs, the removal is queued in mPendingDelList for EndNotify;
    /// otherwise the listener is removed at once.
    /// </summary>
    public virtual void UnRegisterNotify(IPurchase notify) {
        if (mLockNotify) {
            if (!mPendingDelList.Contains(notify))
                mPendingDelList.Add(notify);
        } else {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
    }

    /// <summary>
    /// Resolves the action to its code through GetOrderCode, then looks that code up in the table.
    /// </summary>
    public virtual IAPCodeUnit GetIAPUnit(int val) {
        return GetIAPUnit(GetOrderCode(val));
    }

    /// <summary>
    /// Returns null for codes that are not in the table.
    /// </summary>
    public virtual IAPCodeUnit GetIAPUnit(string key) {
        return mDictIAPCode.ContainsKey(key) ? mDictIAPCode[key] : null;
    }

    /// <summary>
    /// Linear scan for the first code whose unit carries the given action; Dictionary key order is
    /// not defined, so when two units share an action either code may be returned. Returns
    /// string.Empty when nothing matches, which OrderItem(string, int) treats as nothing to order.
    /// </summary>
    public virtual string GetOrderCode(int val) {
        string key = null;
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(mDictIAPCode.Keys);
        while (enumerator.MoveNext()) {
            object item = enumerator.Current;
            if (!(item is string)) item = RuntimeServices.Coerce(item, typeof(string));
            key = (string)item;
            if (mDictIAPCode[key] != null && mDictIAPCode[key].mAction == val)
                return key;
        }
        return string.Empty;
    }

    private int GetAction(string key) {
        if (!mDictIAPCode.ContainsKey(key))
            return 0;
        return mDictIAPCode[key].mAction;
    }

    private IAPCodeUnit GetIAPCode(string key) {
        if (!mDictIAPCode.ContainsKey(key))
            return null;
        return mDictIAPCode[key];
    }

    /// <summary>
    /// Orders by action number, looking up the matching code first.
    /// </summary>
    public virtual void OrderItem(int val) {
        OrderItem(GetOrderCode(val), val);
    }

    /// <summary>
    /// Records the order before dispatching it; mOrdered copies mCanTrade, so during the pause
    /// after a bill the entry is only queued and Update sends it later.
    /// </summary>
    public virtual void OrderItem(string code, int val) {
        if (string.IsNullOrEmpty(code))
            return;
        // An unknown code logs an error and adds no entry.
        IAPCodeUnit unit = GetIAPCode(code);
        if (unit == null) {
            DebugLog.Error("Missing Code-" + code);
            return;
        }
        IAPOrderCode order = new IAPOrderCode();
        order.mTargetCode = code;
        order.mOrderType = val;
        order.mOrdered = mCanTrade;
        mListTargetIAPCode.Add(order);
        // On Google Play the store purchase starts only while trading is allowed; if the SDK
        // object is not initialised, a toast is shown instead and the entry stays in the list
        // marked as sent.
        if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.GooglePlay) {
            if (mCanTrade) {
                if (!SDKManager.instance.pGooglePlayObject.pIsInit) {
                    OnPurchaseResult_NotSetupDone();
                } else {
                    SDKManager.instance.pGooglePlayObject.Purchase(unit.mCode, string.Empty);
                    // SPOperator reports a chest-bag order for actions 20001 to 20003 and does
                    // nothing for other values.
                    SPOperator(val);
                }
            }
        } else if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.SelfTest) {
            UipPurchase dialog = (UipPurchase)(Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase)));
            if (dialog != null && !dialog.IsVisible())
                dialog.ShowModal();
            // The bill is built only for sent orders, so an order made during the trade pause
            // waits for Update.
            if (order.mOrdered)
                ProcessBill(code + "@00000000000000100000");
        } else {
            Debug.Log("mListTargetIAPCode add-" + mListTargetIAPCode.Count);
        }
    }

    public virtual void OrderAllQueue() {
    }

    /// <summary>
    /// Builds a privilege dialog whose extra text depends on whether a first purchase is still
    /// possible; it is set up only when the page exists and is hidden.
    /// </summary>
    public virtual void ShowPrivilege() {
        CallSysDialog dlg = new CallSysDialog();
        dlg.mTitle = GameMessageManager.Instance().GetString(1042);
        if (WalletManager.Instance().CanFristPurchase()) {
            dlg.mText = GameMessageManager.Instance().GetString(1190);
            dlg.mExText = GameMessageManager.Instance().GetString(1044);
        } else {
            dlg.mText = GameMessageManager.Instance().GetString(1190);
            dlg.mExText = GameMessageManager.Instance().GetString(1189);
        }
        dlg.mOKText = GameMessageManager.Instance().GetString(1020);
        UipPrivilege uip = (UipPrivilege)(Singleton<UiManager>.Instance().GetUiPage(typeof(UipPrivilege)));
        if (uip != null && uip.IsVisible() == false) {
            uip.SetupDialog(dlg);
        }
    }

    /// <summary>
    /// Entry point for raw bill strings. Empty input is ignored. A bill that IAPPair rejects clears
    /// its order, hides the purchase dialog once no orders remain and notifies failure. An accepted
    /// bill is queued and processed at once.
    /// </summary>
    public virtual void ProcessBill(string str) {
        if (string.IsNullOrEmpty(str))
            return;
        IAPPair p = new IAPPair(str);
        if (!p.IsVaild()) {
            ClearCode(p.mOrderId);
            UipPurchase dialog = (UipPurchase)(Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase)));
            if (mListTargetIAPCode.Count == 0 && dialog != null && dialog.IsVisible())
                dialog.Hide();
            NotifyPurchaseFailed();
            return;
        }
        mListIAPResult.Add(p);
        Process_BillResult();
    }

    /// <summary>
    /// Applies the head of the result queue, removes it, clears its order, then recurses until the
    /// queue is empty. For example, with two queued bills the first call applies bill one and
    /// recurses to apply bill two, and both levels then hide the dialog if mListTargetIAPCode is
    /// empty.
    /// </summary>
    public virtual void Process_BillResult() {
        UipPurchase dialog = (UipPurchase)(Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase)));
        if (mListIAPResult.Count == 0) {
            if (dialog != null && dialog.IsVisible())
                dialog.Hide();
            return;
        }
        IAPPair p = mListIAPResult[0];
        if (p.IsVaild())
            Process_BillResult(p.mOrderId);
        else {
            // A rejected queued bill also resets auto-buy before failure is reported.
            PlayerInfoManager.Instance().SetAutoBuyProp(0);
            NotifyPurchaseFailed();
        }
        mListIAPResult.RemoveAt(0);
        ClearCode(p.mOrderId);
        if (mListIAPResult.Count > 0)
            Process_BillResult();
        if (mListTargetIAPCode.Count == 0)
            if (dialog != null && dialog.IsVisible())
                dialog.Hide();
    }

    /// <summary>
    /// Per-frame upkeep with two jobs: ending the trade pause and flushing bill uploads.
    /// </summary>
    public virtual void Update() {
        if (!mCanTrade) {
            // Example: after a bill applied at 10.0 s, trading stays off until real time passes
            // 12.0 s, and the first call after that sends the oldest unsent order.
            mCanTrade = Time.realtimeSinceStartup - mLastProcessBillTime > TRADE_BETWEEN_TIME;
            if (mCanTrade && IsVaildCode()) {
                IAPOrderCode ioc = GetNotOrder();
                if (ioc == null)
                    return;
                // OrderItem adds the entry again with mOrdered true, because mCanTrade is now set.
                OrderItem(ioc.mTargetCode, ioc.mOrderType);
            }
        }
        if (mBillInfoList.Count > 0) {
            // Adds the fixed timestep on each call, so with a 0.02 s step the batch is sent after
            // about 100 calls.
            mUploadTimePass += Time.fixedDeltaTime;
            if (mUploadTimePass >= mUploadInterval) {
                for (int i = 0; i < mBillInfoList.Count; i++) {
                    CheatManager.Instance().UploadIAPCode(mBillInfoList[i].iapAction, mBillInfoList[i].moneyCount);
                }
                mBillInfoList.Clear();
                mUploadTimePass = 0;
            }
        } else {
            // Reset here so the interval starts again from the first bill that becomes pending.
            mUploadTimePass = 0;
        }
    }

    /// <summary>
    /// Grants the same effects as action 30001 using the unit under UNLOCK_MAP_IAPCODE, but without
    /// checking order state, starting the trade pause or queuing an upload; if that unit is
    /// missing, failure is reported.
    /// </summary>
    public virtual void AfterUnlockAllLevel() {
        IAPCodeUnit unit = GetIAPCode(UNLOCK_MAP_IAPCODE);
        if (unit == null) {
            Debug.LogError("Error Bill");
            NotifyPurchaseFailed();
            return;
        }
        Singleton<SoundManager>.Instance().PlayGuiSound(ESndUiSound.Purchase);
        CareerManager.Instance().UnLockAllCareer();
        QuickMatchManager.Instance().UnlockAllMap();
        RemindUnlockAllMap();
        mUnlockAllMap = 1;
        PlayerSettingsManager.Instance().SetByte(UNLOCK_ALL_MAP, 1);
        PlayerSettingsManager.Instance().Save();
        UpdatePurchaseMoney(unit.mVal);
        WalletManager.Instance().MoneyAddition(unit.mGiveCoin);
        WalletManager.Instance().GemAddition(unit.mGiveGem);
        NotifyPurchaseSuccessed(unit.mAction);
    }

    /// <summary>
    /// Joins all product codes with commas and trims the trailing one, so keys a and b give "a,b";
    /// an empty table gives an empty string.
    /// </summary>
    public virtual string GetIAPCodeList() {
        string ret = string.Empty;
        string code = null;
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(mDictIAPCode.Keys);
        while (enumerator.MoveNext()) {
            object item = enumerator.Current;
            if (!(item is string)) item = RuntimeServices.Coerce(item, typeof(string));
            code = (string)item;
            ret = ret + code + ",";
            UnityRuntimeServices.Update(enumerator, code);
        }
        if (ret.Length > 0)
            ret = ret.Substring(0, ret.Length - 1);
        return ret;
    }

    /// <summary>
    /// Applies one bill code after four checks in turn: the code is non-empty, present in the
    /// table, matched by a sent order, and mapped to a non-null unit. Each failed check notifies
    /// failure, and all but the first also clear that code's order.
    /// </summary>
    private void Process_BillResult(string str) {
        if (string.IsNullOrEmpty(str)) {
            NotifyPurchaseFailed();
            return;
        }
        if (!mDictIAPCode.ContainsKey(str)) {
            ClearCode(str);
            NotifyPurchaseFailed();
            return;
        }
        if (!IsOrderedCode(str)) {
            Debug.LogError("Error Bill");
            ClearCode(str);
            NotifyPurchaseFailed();
            return;
        }
        IAPCodeUnit unit = GetIAPCode(str);
        if (unit == null) {
            Debug.LogError("Error Bill");
            ClearCode(str);
            NotifyPurchaseFailed();
            return;
        }
        Singleton<SoundManager>.Instance().PlayGuiSound(ESndUiSound.Purchase);
        // The reward depends on the unit's action; the gem actions add the gem reward, raise the
        // purchase total by mVal and raise the gem recharge total.
        switch (unit.mAction) {
            case 30001:
                CareerManager.Instance().UnLockAllCareer();
                QuickMatchManager.Instance().UnlockAllMap();
                RemindUnlockAllMap();
                mUnlockAllMap = 1;
                PlayerSettingsManager.Instance().SetByte(UNLOCK_ALL_MAP, 1);
                PlayerSettingsManager.Instance().Save();
                UpdatePurchaseMoney(unit.mVal);
                WalletManager.Instance().MoneyAddition(unit.mGiveCoin);
                WalletManager.Instance().GemAddition(unit.mGiveGem);
                break;
            // 10001 also reports the purchase to PlayerInfoManager.
            case 10001:
                WalletManager.Instance().PurchaseGemAddition(unit.mGiveGem);
                PlayerInfoManager.Instance().InGamePurchaseResult();
                UpdatePurchaseMoney(unit.mVal);
                UpdateReChargeGem(unit.mGiveGem);
                break;
            case 10002:
                WalletManager.Instance().PurchaseGemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                UpdateReChargeGem(unit.mGiveGem);
                break;
            case 10003:
                WalletManager.Instance().PurchaseGemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                UpdateReChargeGem(unit.mGiveGem);
                break;
            case 10004:
                WalletManager.Instance().PurchaseGemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                UpdateReChargeGem(unit.mGiveGem);
                break;
            case 10005:
                // 10005 passes an extra message to the gem addition when buyMounthCard returns
                // true.
                if (Singleton<MonthCardManager>.Instance().buyMounthCard() == false) {
                    WalletManager.Instance().PurchaseGemAddition(unit.mGiveGem);
                } else {
                    WalletManager.Instance().PurchaseGemAddition(unit.mGiveGem, GameMessageManager.Instance().GetString(11020));
                }
                UpdatePurchaseMoney(unit.mVal);
                UpdateReChargeGem(unit.mGiveGem);
                break;
            case 10006:
                WalletManager.Instance().PurchaseGemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                UpdateReChargeGem(unit.mGiveGem);
                break;
            case 10007:
                WalletManager.Instance().PurchaseGemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                UpdateReChargeGem(unit.mGiveGem);
                break;
            // 10008 grants nothing here but still reaches the success steps below.
            case 10008:
                break;
            // Chest actions 20001 to 20005 report the chest, add the coin and gem rewards and
            // raise the purchase total; 20002 also calls PurchaseItemBag first.
            case 20001:
                CheatManager.Instance().UploadChestBag(20001);
                WalletManager.Instance().MoneyAddition(unit.mGiveCoin);
                WalletManager.Instance().GemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                break;
            case 20002:
                PlayerInfoManager.Instance().PurchaseItemBag();
                CheatManager.Instance().UploadChestBag(20002);
                WalletManager.Instance().MoneyAddition(unit.mGiveCoin);
                WalletManager.Instance().GemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                break;
            case 20003:
                CheatManager.Instance().UploadChestBag(20003);
                WalletManager.Instance().MoneyAddition(unit.mGiveCoin);
                WalletManager.Instance().GemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                break;
            case 20004:
                CheatManager.Instance().UploadChestBag(20004);
                WalletManager.Instance().MoneyAddition(unit.mGiveCoin);
                WalletManager.Instance().GemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                break;
            case 20005:
                CheatManager.Instance().UploadChestBag(20005);
                WalletManager.Instance().MoneyAddition(unit.mGiveCoin);
                WalletManager.Instance().GemAddition(unit.mGiveGem);
                UpdatePurchaseMoney(unit.mVal);
                break;
            // 30002 doubles rewards instead of paying out coins or gems.
            case 30002:
                WalletManager.Instance().DoubleReward();
                CheatManager.Instance().UploadChestBag(30002);
                UpdatePurchaseMoney(unit.mVal);
                break;
            // Unknown actions only log here, yet still reach the success steps below.
            default:
                Debug.Log("Billing Error");
                break;
        }
        // Every bill that passes the checks, unknown actions included, is queued for upload,
        // starts the trade pause and notifies listeners of success.
        mBillInfoList.Add(new UploadBillInfo((uint)unit.mAction, (uint)unit.mVal));
        PlayerInfoManager.Instance().UpdateTotalTime();
        mLastProcessBillTime = Time.realtimeSinceStartup;
        mCanTrade = false;
        NotifyPurchaseSuccessed(unit.mAction);
    }

    /// <summary>
    /// Wrapped in BeginNotify and EndNotify so that listeners may unregister during their callback.
    /// </summary>
    private void NotifyPurchaseSuccessed(int purchaseType) {
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].onPurchaseSuccessed(purchaseType);
        EndNotify();
    }

    /// <summary>
    /// Uses the same locking as NotifyPurchaseSuccessed.
    /// </summary>
    private void NotifyPurchaseFailed() {
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].onPurchaseFailed();
        EndNotify();
    }

    private void LoadTable() {
        LoadXMLTable();
    }

    private void SPOperator(int val) {
        switch (val) {
            case 20001:
            case 20002:
            case 20003:
                CheatManager.Instance().OrderChestBag(val);
                break;
        }
    }

    private void BeginNotify() {
        mLockNotify = true;
    }

    /// <summary>
    /// Clears the lock first, then applies every deferred removal and empties the pending list.
    /// </summary>
    private void EndNotify() {
        mLockNotify = false;
        if (mPendingDelList.Count > 0) {
            for (int i = 0; i < mPendingDelList.Count; i++)
                if (mNotifyList.Contains(mPendingDelList[i]))
                    mNotifyList.Remove(mPendingDelList[i]);
            mPendingDelList.Clear();
        }
    }

    private void RemindUnlockAllMap() {
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1046));
    }

    private int TranslateValue(int val) {
        return val;
    }

    /// <summary>
    /// Only BUY_RESULT is handled: the SDK message is joined with "@" and a success or failure
    /// suffix, then passed to UiCommunicator.OnBillingFinish.
    /// </summary>
    public virtual void OnSDKResult(GooglePlay.EGPCALLBACK_TYPE type, bool success, string msg) {
        string params_0 = msg;
        switch (type) {
            case GooglePlay.EGPCALLBACK_TYPE.BUY_RESULT:
                if (success)
                    UiCommunicator.Instance().OnBillingFinish(params_0 + "@" + "1");
                else
                    UiCommunicator.Instance().OnBillingFinish(params_0 + "@" + "00000000000000000000");
                break;
        }
    }

    /// <summary>
    /// True when productID is a key of the loaded table.
    /// </summary>
    public virtual bool CheckIsProduct(string productID) {
        return mDictIAPCode.ContainsKey(productID);
    }

    public virtual void OnPurchaseResult_NotSetupDone() {
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1308));
    }

    /// <summary>
    /// Reads the active IAP type from CurrentIAP_TYPE; a missing node or a type of 0 logs an error
    /// and leaves the table empty.
    /// </summary>
    private void LoadXMLTable() {
        ConfigXml xml = new ConfigXml("config/Purchase/IAP_CODE");
        int type = 0;
        if (xml.FindChildNode("CurrentIAP_TYPE"))
            type = xml.GetChildAttrib_Int("type");
        if (type == 0) {
            DebugLog.Error("Load IAP Failed!!!!!!Current IAP type is NULL!!!!!!!!!!!!!!!!!!!!");
            xml.Close();
            return;
        }
        bool find = false;
        // Moves through CodeUnit nodes until one has a type attribute matching the active type.
        while (xml.FindChildNode("CodeUnit")) {
            if (xml.GetChildAttrib_Int("type") == type) {
                find = true;
                break;
            }
        }
        if (!find) {
            DebugLog.Error("Load IAP Failed!!!!!!Can't Find IAP Code Units!!!!!!!!!!!!!!!!!!!!");
            xml.Close();
            return;
        }
        // Steps into the matched CodeUnit so that the loop below reads its IAPUnit children.
        if (!xml.IntoNode())
            return;
        string productKey = GameMessageManager.Instance().GetString(1039);
        IAPCodeUnit unit = new IAPCodeUnit();
        // Each IAPUnit becomes its own IAPCodeUnit keyed by its element text; Dictionary.Add
        // throws if two units share a code.
        while (xml.FindChildNode("IAPUnit")) {
            unit.mCode = xml.GetChildData();
            unit.mPlatformCode = xml.GetChildAttrib("targetPlatform");
            unit.mAction = xml.GetChildAttrib_Int("action");
            unit.mValue = xml.GetChildAttrib("valueRMB");
			unit.mDesc = xml.GetChildAttrib("buyFor");
            unit.mVal = xml.GetChildAttrib_Int("value");
            unit.mGiveCoin = xml.GetChildAttrib_Int("coinsReward");
            unit.mGiveGem = xml.GetChildAttrib_Int("gemsReward");
			// Registers each product in SystemCaller's order list, with a fixed label placed
			// before its description.
			SystemCaller.Instance().SetupOrderList(unit.mAction, "购买" + unit.mDesc, productKey, unit.mCode, unit.mVal);
            mDictIAPCode.Add(unit.mCode, unit);
            // A new instance for each entry keeps every stored unit separate.
            unit = new IAPCodeUnit();
        }
        xml.Close();
    }
    /// <summary>
    /// Action and money value of one applied bill, held until Update uploads it.
    /// </summary>
    [Serializable]
    private class UploadBillInfo {
        public uint iapAction;
        public uint moneyCount;

        public UploadBillInfo() {
        }

        public UploadBillInfo(uint action, uint count) {
            iapAction = action;
            moneyCount = count;
        }
    }
}
