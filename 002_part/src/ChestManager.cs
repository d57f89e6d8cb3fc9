/*
 * Runs the treasure-chest flow: it loads a reward table with roll weights, checks tickets and
 * money before asking the server to open a chest, and applies the server's reply to the open
 * count, the money, the ticket count and the UI. Server calls go through
 * LoginManager.ConnectServer, with a ConnectToDo that pairs a send method with a failure dialog.
 * Replies come back through the public Receive methods. When money is short, a gold exchange is
 * started and the nested wallet listener calls OpenChest again once the exchange succeeds.
 * Registered IChest listeners are notified in loops that defer any unregistering until the loop
 * ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 单例，开宝箱管理回调
[Serializable]
public class ChestManager
{
    // 开宝箱价格
    [NonSerialized]
    public const int OPEN_CHEST_COST = 20000;
    // 大小车互换的现钞比例3-->0.8G(C)Beta1.0
    [NonSerialized]
    public const int RACE_CHANGE_RATIO = 3;
    
    // 宝箱配置
    [NonSerialized]
    private const string CHEST_REWARD_CFG = "config/ChestCfg/ChestRewardCfg";
    
    // 实例
    [NonSerialized]
    private static ChestManager mInstance = null;

    // 已经打开宝箱的次数
    private readonly string CHEST_TIMES = "Chest_Times";
    
    // 宝箱信息
    private G2C_GetLotteryChestInfo mChestInfo = null;    
    // 打开了多少个宝箱
    private uint mOpenTimes = 0;
    // 用户电话号码(只用于提交):自动增加86刚好11位-->0.9G(C)Beta1.2
    private string mPhoneNumber = string.Empty;
    // 开宝箱购买对象
    private OpenChestObject mOpenChestObject = null;
    // 特惠车辆ID
    private int mCarId = 12006;
         
    // 通知列表
    protected List<IChest> mNotifyList = new List<IChest> ();
    // 待删除通知列表
    protected List<IChest> mPendingDelList = new List<IChest> ();
    // 锁定通知列表（当进行通知时，不进行修改）
    protected bool mLockNotify = false;    
    // 宝箱奖励列表
    protected List<ChestRewardData> mChestRewardList = new List<ChestRewardData> ();

    #region "==========开宝箱购车回调对象==========";

    // 开宝箱购车回调
    [Serializable]
    private class OpenChestObject : IWallet
    {
        // 是否是开宝箱购车
        public bool mIsOpenChest = false;
        
        /// <summary>
        /// Wallet listener that lets a chest purchase resume after a gold exchange. PurchaseRemind
        /// sets mIsOpenChest, a successful exchange calls OpenChest again and clears the flag, and
        /// a failed exchange or ResetChestObjest clears it without opening anything.
        /// </summary>
        public virtual void OnChangeWallet (int curValue)
        {
        }

        // 改变钻石
        public virtual void OnChangeGem (int curValue)
        {
        }

        // 兑换成功
        public virtual void OnExchangeGoldSuccess (int curValue)
        {
            // 开宝箱购买
            if (mIsOpenChest) 
            {
                // Re-runs the full ticket and money check rather than sending the request
                // directly, so an exchange that still leaves less than OPEN_CHEST_COST leads back
                // to PurchaseRemind.
                ChestManager.Instance().OpenChest();
                mIsOpenChest = false;
            }
        }
        
        // 兑换失败
        public virtual void OnExchangeGoldFail ()
        {
            mIsOpenChest = false;
        }
    }
    
    #endregion
    
    // 构造函数
    public ChestManager()
    {        
        // Restores the persisted open count under the CHEST_TIMES key, so the count carries across
        // sessions; UpdateOpenChestTime writes it back.
        mOpenTimes = PlayerSettingsManager.Instance().GetUInt(CHEST_TIMES);
        
        // 开宝箱购车回调对象
        mOpenChestObject = new OpenChestObject();
        // 注册钱包监听
        WalletManager.Instance().RegisterNotify(mOpenChestObject);
    }

    // 获取实例
    public static ChestManager Instance()
    {
        // Lazy creation: the first call runs the constructor, which registers the wallet listener.
        // The reward table is loaded only by Initialize, so until Initialize runs, GetRandomReward
        // returns 0 and GetRewardData returns null.
        if (mInstance == null) mInstance = new ChestManager();
        return mInstance;
    }

    // 初始化
    public virtual void Initialize()
    {
        // 宝箱奖励列表
        LoadChestRewardCfg();
    }

    // 注册通知
    public virtual void RegisterNotify(IChest notify)
    {
        // A listener that is already registered is ignored. A listener added during a notify loop
        // is appended, and because the loops re-read Count, it is also called in that same pass.
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }
    
    // 反注册通知
    public virtual void UnRegisterNotify(IChest notify)
    {
        // Removing an entry while a notify loop walks the list by index would shift entries and
        // skip one. During a loop the listener is therefore parked in mPendingDelList, and
        // EndNotify removes it.
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify)) mNotifyList.Remove(notify);
        }
        else
        {
            if (!mPendingDelList.Contains(notify)) mPendingDelList.Add(notify);
        }
    }

    // 通知开始
    private void BeginNotify()
    {
        mLockNotify = true;
    }

    // 通知结束
    private void EndNotify()
    {
        // Unlocks first and then flushes deferred removals. Example: if listener A unregisters
        // inside its OnRefreshChest callback, A stays in the list for the rest of that loop and is
        // removed here.
        mLockNotify = false;

        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; i++)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                    mNotifyList.Remove(mPendingDelList[i]);
            }
            mPendingDelList.Clear();
        }
    }

    // 重置宝箱购买对象
    public virtual void ResetChestObjest()
    {
        // Disarms a pending retry, so a gold exchange that succeeds later will not open a chest.
        if (mOpenChestObject != null) mOpenChestObject.mIsOpenChest = false;
    }

    // 获取已经开宝箱次数
    public virtual uint GetOpenChestTimes()
    {
        return mOpenTimes;
    }

    // 获取车ID
    public virtual int GetCarId()
    {
        return mCarId;
    }
    
    // 更新打开宝箱次数
    public virtual void UpdateOpenChestTime()
    {
        // Increments and saves in one step, so the stored count stays equal to the in-memory count
        // after every open.
        mOpenTimes ++;
        PlayerSettingsManager.Instance().SetUInt(CHEST_TIMES, mOpenTimes); 
    }

    // 弹出宝箱界面
    public virtual void PopChest()
    {
        // Shows the page modally only if it exists and is hidden; calling this while the page is
        // already up does nothing.
        UipPopChest popChest = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPopChest)) as UipPopChest;
        if (popChest && !popChest.IsVisible()) popChest.ShowModal();
    }

    // 显示宝箱界面
    public virtual void ShowChestPage()
    {
        // 用户注册SDK之后，才会进入下一步获取宝箱界面显示信息
        if (PlayerRankerManager.Instance().IsGetCode())
        {
            // 已经获取过主界面信息
            if (mChestInfo != null)
                ReceiveInfo(mChestInfo);
            // 向服务器请求主界面信息
            else
            {
                // The first call contacts the server. RequestChest runs once connected, and
                // FailGetChest runs if the connection fails. After ReceiveInfo has cached a reply
                // in mChestInfo, later calls reuse it without going to the network.
                ConnectToDo ctod = new ConnectToDo ();
                ctod.mToDo = RequestChest;
                ctod.mFailToDo = FailGetChest;
                LoginManager.Instance().ConnectServer(ctod);
            }
        }
        // 加载IMSI值，并上传服务器
        else PlayerRankerManager.Instance().LoadIMSICode();
    }

    // 开宝箱
    public virtual void OpenChest()
    {
        // 用户没有兑换券，弹出提示
        if (PlayerInfoManager.Instance().GetChestCount() == 0)
            NoChestRemind();
        // 钱不够，弹出购买提示
        else if ((int)WalletManager.Instance().GetCurrMoney() < OPEN_CHEST_COST)
            PurchaseRemind();        
        // 打开宝箱
        else {
            // Reached only with a nonzero ticket count and at least OPEN_CHEST_COST money. For
            // example, 19999 goes to PurchaseRemind, while 20000 sends the request.
            ConnectToDo ctod = new ConnectToDo();
            ctod.mToDo = RequestOpenChest;
            ctod.mFailToDo = Process_Open_Chest_Fail;
            LoginManager.Instance().ConnectServer(ctod);
        }
    }

    // 接收开宝箱信息
    public virtual void ReceiveInfo(G2C_GetLotteryChestInfo glci)
    {
        // 数据有效性
        if (glci == null) return;
        // 缓存数据
        mChestInfo = glci;
        // 网络连接结束
        Singleton<NetworkManager>.Instance().EndClient();
        // 取消弹出窗口
        SystemCaller.Instance().CancelLoadingDialog();
        // 获取窗体对象
        UipChest uipChest = Singleton<UiManager>.Instance().GetUiPage(typeof(UipChest)) as UipChest;
        // 有效且可见
        if (uipChest && !uipChest.IsVisible())
            uipChest.SetUpPage(glci.kInfo.GetInfo(), (int)glci.GetPrizeId());
    }

    // 接收开宝箱奖励
    public virtual void ReceiveChestReward(G2C_OpenLotteryChest olc, uint msgCode)
    {
        // A null reply returns before the connection is ended or the loading dialog is cancelled.
        if (olc == null) return;
        Singleton<NetworkManager>.Instance().EndClient();
        SystemCaller.Instance().CancelLoadingDialog();
        
        // 处理结果
        switch (msgCode)
        {
        //　成功
        case 1:
            // 打开次数增加
            UpdateOpenChestTime();
            // 更新现钞
            WalletManager.Instance().ChangeMoney(olc.GetCoin());
            // 宝箱数量递减
            PlayerInfoManager.Instance().ChestAddition(-1);
            // 处理开宝箱成功获取奖励
            Process_Open_Chest_Result(olc);
            break;
        // 中神秘大奖(怎么在程序里区分60元(虚拟继续翻本)神秘大奖和(购物券、实物等，绝不继续翻本)神秘大奖？只能结合前面的虚拟奖励配置做判断-->0.8G(C)Beta1.0)
        case 1015:
            // Same bookkeeping as code 1 (count, money, one ticket spent). In addition, the win
            // text from the reply is prefilled into the submit-info page before the result is
            // shown.
            UpdateOpenChestTime();
            WalletManager.Instance().ChangeMoney(olc.GetCoin());
            PlayerInfoManager.Instance().ChestAddition(-1);  
            PreSetSubmitInfo(olc.GetWinDest());
            Process_Open_Chest_Result(olc);
            break;
        // 次数到限
        case 1003:
            // The limit reply still counts as an open and is persisted, but money, tickets and
            // listeners are left as they are. Any other code only ends the connection and cancels
            // the loading dialog.
            UpdateOpenChestTime();
            Process_Open_Chest_Fail();
            break;
        }
    }

    // 根据随机数获取宝箱奖品ID
    public virtual int GetRandomReward()
    {
        // The seed is the clock's tick count, so two draws, even within one second, are seeded apart.
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        
        // Weighted roll over consecutive ranges. Example with ratios 0.2, 0.3 and 0.5 and a roll
        // of 0.35: the roll is past [0, 0.2], so total becomes 0.2, and it falls inside [0.2,
        // 0.5], so the second entry's id is returned.
        float random = UnityEngine.Random.value;
        float total = 0;
        foreach (ChestRewardData data in mChestRewardList)
        {
            // 不在本阶段区域，加上本阶段大小，算区域下限
            if (random < total || random > (total + data.mRewardRatio))
                total += data.mRewardRatio;
            // 找到对应宝箱奖品数据，返回ID
            else return data.mRewardId;
        }

        // Reached when the list is empty or the roll exceeds the sum of all ratios. The loader
        // never stores id 0.
        return 0;
    }

    // 加载宝箱配置
    private void LoadChestRewardCfg()
    {
        // If the file is invalid or CONFIG is missing, the method returns quietly and leaves the
        // list empty, which disables rolls and reward lookups.
        ConfigXml configXml = new ConfigXml(CHEST_REWARD_CFG);
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("CONFIG")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            // Missing attributes take the defaults given here. The angle fields are stored but not
            // read anywhere in this class.
            int rewardId = configXml.GetAttrib_Int("RewardId", 0);
            float minAngle = configXml.GetAttrib_Float("minAngle", 0);
            float maxAngle = configXml.GetAttrib_Float("maxAngle", 0);
            int rewardType = configXml.GetAttrib_Int("rewardType", 0);
            int rewardValue = configXml.GetAttrib_Int("rewardValue", 0);
            float rewardRatio = configXml.GetAttrib_Float("rewardRatio", 0);
            string rewardTex = configXml.GetAttrib("rewardTex");
            int rewardExgId = configXml.GetAttrib_Int("rewardExgId");

            // Entries with id 0, or with no child node, are skipped without entering a node, so the
            // loop stays at the ELEM level.
            if (rewardId == 0 || !configXml.IntoNode()) continue;
            ChestRewardData data = new ChestRewardData();
            data.mRewardId = rewardId;
            data.mMinAngle = minAngle;
            data.mMaxAngle = maxAngle;            
            data.mRewardType = (ERewardType)rewardType;
            data.mRewardValue = rewardValue;
            data.mRewardRatio = rewardRatio;
            data.mRewardTex = rewardTex;
            data.mRewardExgId = rewardExgId;
            
            mChestRewardList.Add(data);
            // Steps out only after a successful IntoNode, so the next FindNode again searches the
            // ELEM level.
            configXml.OutNode();
        }
    }

    // 没有宝箱提示
    public virtual void NoChestRemind()
    {
        // Texts come from GameMessageManager by id; an id that is not in the table yields an empty
        // string.
        CallSysDialog sysDialog = new CallSysDialog();
        sysDialog.mTitle = GameMessageManager.Instance().GetString(1029);
        sysDialog.mText = GameMessageManager.Instance().GetString(1030);
        SystemCaller.Instance().CreateWarningDialog(sysDialog);
    }

    // 购买钞票提示
    public virtual void PurchaseRemind()
    {
        // 标记购买物件类型,购买开宝箱现钞
        WalletManager.Instance().TryExchangeGold(OPEN_CHEST_COST);
        // Arms the wallet listener so that a successful exchange retries OpenChest. The exchange
        // is requested for the full OPEN_CHEST_COST, not only the shortfall.
        if (mOpenChestObject != null) mOpenChestObject.mIsOpenChest = true;
    }

    // 购买原因
    private bool PurchaseMoney(object obj)
    {
        return false;
    }

    // 开宝箱获取奖励
    private void Process_Open_Chest_Result(G2C_OpenLotteryChest olc)
    {
        // Listeners are refreshed before the reward roll. The roll plays only while the chest page
        // is still visible.
        if (olc == null) return;
        
        ///---------------------S 宝箱数据刷新
        OnRefreshChest();
        ///---------------------E 宝箱数据刷新
        
        UipChest uipChest = Singleton<UiManager>.Instance().GetUiPage(typeof(UipChest)) as UipChest;
        // 宝箱界面有效且可见，表示没有再次开宝箱弹出过宝箱界面
        if (uipChest && uipChest.IsVisible()) 
            uipChest.RollChestToReward(olc.GetRewardId());
    }

    // 开宝箱获取奖励
    private void Process_Open_Chest_Reward(G2C_OpenLotteryChest olc)
    {
        if (olc == null) return;
        
        ///---------------------S 宝箱数据刷新
        OnRefreshChest();
        ///---------------------E 宝箱数据刷新
        
        PreSetSubmitInfo(olc.GetWinDest());
    }
    
    // 预先设置上传个人信息
    public virtual void PreSetSubmitInfo(string content)
    {
        // Only prefills the page's text; it does not show the page.
        UipSubmitInfo uipSubmitInfo = Singleton<UiManager>.Instance().GetUiPage(typeof(UipSubmitInfo)) as UipSubmitInfo;
        if (uipSubmitInfo) uipSubmitInfo.PreSetText(content);                
    }
    
    // 弹出填写电话窗口，上传个人信息
    public virtual void PopSubmitInfo()
    {
        // 设置弹出框
        CallSysDialog sysDialog = new CallSysDialog();
        // SubmitUserInfo runs on OK and treats its argument as the phone string.
        sysDialog.mOKCallBack = SubmitUserInfo;

        UipSubmitInfo uipSubmitInfo = Singleton<UiManager>.Instance().GetUiPage(typeof(UipSubmitInfo)) as UipSubmitInfo;
        if (uipSubmitInfo) uipSubmitInfo.SetupDialog(sysDialog);
    }
    
    // 再来一次
    private bool OpenAgain(System.Object obj)
    {
        // 开宝箱
        OpenChest();
        return true;
    }
    
    // 开宝箱失败
    private void Process_Open_Chest_Fail()
    {
        // Shared by a failed connection for an open and by the limit reply code 1003.
        CallSysDialog sysDialog = new CallSysDialog();
        sysDialog.mTitle = GameMessageManager.Instance().GetString(1034);
        sysDialog.mText = GameMessageManager.Instance().GetString(1038);
        sysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(sysDialog);
    }

    // 请求开宝箱
    private void RequestOpenChest()
    {
        // Without a game-server client, nothing is sent and no dialog is shown.
        if (G.GameClient_GS != null)
        {
            C2G_OpenLotteryChest request = new C2G_OpenLotteryChest();
            // The request carries the client's current money value.
            request.unCoin = WalletManager.Instance().GetCurrMoney();
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_OPEN_LOTTERYCHEST, request);
        }
    }
    
    // 向服务器请求宝箱
    private void RequestChest()
    {
        // The request is sent with no fields set.
        if (G.GameClient_GS != null)
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_GET_LOTTERYCHSTINFO, new C2G_GetLotteryChestInfo());                                                         
    }
    
    // 宝箱数据失败
    private void FailGetChest()
    {
        CallSysDialog sysDialog = new CallSysDialog();
        sysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
        sysDialog.mText = GameMessageManager.Instance().GetString(1135);
        sysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(sysDialog);
    }

    // 提交用户联系方式
    private bool SubmitUserInfo(System.Object obj)
    {
        // 记录数据
        mPhoneNumber = obj as string;
        // The number itself stays out of the log.
        Debug.LogWarning("Phone Number Is Submitted");
        // 向服务器提交用户联系方式
        ConnectToDo ctod = new ConnectToDo ();
        // The number is kept in mPhoneNumber because OnSubmitUserInfoBegin runs later, after the
        // connection is made. An argument that is not a string stores null.
        ctod.mToDo = OnSubmitUserInfoBegin;
        ctod.mFailToDo = OnSubmitUserInfoFail;
        LoginManager.Instance().ConnectServer(ctod);
        return false;
    }

    // 开始发送上传请求
    private void OnSubmitUserInfoBegin()
    {
        // Sends nothing if there is no game-server client at that moment.
        if (G.GameClient_GS != null)
        {
            C2G_UploadChestWinInfo request = new C2G_UploadChestWinInfo();
            request.SetMobileNum(mPhoneNumber);
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_UPLOAD_CHW_INFO, request);
        }
    }
    
    // 上传联系方式失败
    public virtual void OnSubmitUserInfoFail()
    {
        // 取消等待窗口
        SystemCaller.Instance().CancelLoadingDialog();
        // 网络连接结束
        Singleton<NetworkManager>.Instance().EndClient();
    
        // Unlike FailGetChest, this failure path also closes the waiting dialog and the network
        // client before showing its message.
        CallSysDialog sysDialog = new CallSysDialog();
        sysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
        sysDialog.mText = GameMessageManager.Instance().GetString(1228);
        sysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(sysDialog);
    }
    
    // 上传联系方式成功
    public virtual void OnSubmitUserInfoEnd()
    {
        // 取消等待窗口
        SystemCaller.Instance().CancelLoadingDialog();
        // 网络连接结束
        Singleton<NetworkManager>.Instance().EndClient();
    
        CallSysDialog sysDialog = new CallSysDialog();
        sysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
        sysDialog.mText = GameMessageManager.Instance().GetString(1229);
        sysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(sysDialog);
        
        // Listeners learn of the upload only after the success dialog has been created.
        OnUploadPhoneNum();
    }
    
    // 获取奖励信息
    public virtual ChestRewardData GetRewardData(int id)
    {
        // Linear search that returns the first entry with a matching id, or null if there is none
        // (for example, id 0).
        for (int i = 0; i < mChestRewardList.Count; i++)
        {
            if (mChestRewardList[i].mRewardId == id)
                return mChestRewardList[i];
        }
        
        return null;
    }
    
    // 处理宝箱奖励类型
    public virtual void OnProcessChestReward(int rwdId)
    {
        // 获取奖励数据
        ChestRewardData cdata = GetRewardData(rwdId);
        // An unknown reward id grants nothing.
        if (cdata == null) return;
        
        // What the value means depends on the type: an amount for money and gems, a car id, a
        // character id, or an item count for the four item types.
        int value = cdata.mRewardValue;
        ERewardType type = cdata.mRewardType;        
        switch (type)
        {
        // 金钱
        case ERewardType.RT_Money:
            WalletManager.Instance().MoneyAddition(value);
            break;
        // 宝石
        case ERewardType.RT_Gem:
            WalletManager.Instance().GemAddition(value);
            break;
        // 车辆
        case ERewardType.RT_Car:
            GarageManager.Instance().AddBuyCar(value);
            break;
        // 角色
        case ERewardType.RT_Character:
            CharacterManager.Instance().UnlockCharacter(value);
            break;
        // 攻击道具
        case ERewardType.RT_AtkItem:
            PlayerInfoManager.Instance().PropAddition((int)EI_ITEM_CLASS.IC_DAMAGE, value);
            break;
        // 防御道具
        case ERewardType.RT_ShieldItem:
            PlayerInfoManager.Instance().PropAddition((int)EI_ITEM_CLASS.IC_SHIELD, value);
            break;
        // 透明道具
        case ERewardType.RT_ShadowItem:
            PlayerInfoManager.Instance().PropAddition((int)EI_ITEM_CLASS.IC_INVISIBLE, value);
            break;
        // 加速道具
        case ERewardType.RT_N2OItem:
            PlayerInfoManager.Instance().PropAddition((int)EI_ITEM_CLASS.IC_N2O, value);
            break;
        // 神秘大奖
        case ERewardType.RT_MysteriGift:
            // The mystery gift ignores the value and opens the phone-entry dialog instead of
            // granting anything directly.
            PopSubmitInfo();
            break;
        }
    }
    
    // 刷新宝箱
    public virtual void OnRefreshChest()
    {
        // 通知开始
        BeginNotify();
        // 遍历通知
        for (int i = 0; i < mNotifyList.Count; i++) mNotifyList[i].OnRefreshChest();
        // 通知结束
        EndNotify();
    }

    // 上传手机号码	
    public virtual void OnUploadPhoneNum()
    {
        // 通知开始
        BeginNotify();
        // 遍历通知
        for (int i = 0; i < mNotifyList.Count; i++) mNotifyList[i].OnUploadPhoneNum();
        // 通知结束
        EndNotify();
    }

    // 放弃上传手机号码
    public virtual void OnGiveUpUploadPhoneNum()
    {
        // 通知开始
        BeginNotify();
        // 遍历通知
        for (int i = 0; i < mNotifyList.Count; i++) mNotifyList[i].OnGiveUpUploadPhoneNum();
        // 通知结束
        EndNotify();
    }
}
