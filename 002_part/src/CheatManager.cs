/*
 * Holds switches fetched from the game server and sends purchase and gift-bag records to it. Each
 * public request stores its values in fields, then asks LoginManager for a connection with a
 * callback that builds and sends the matching frame from those fields when it runs. Replies arrive
 * in ReceiveGoods or ReceiveUploadResult, and both end the network client. Until ReceiveGoods
 * runs, the defaults below stay in force.
 */
using System.Collections.Generic;

// 服务器开关：首次登录时取回（GetGoods），计费与礼包记录上传给服务器
public class CheatManager
{
    private static CheatManager mInstance = null;

    // 服务器回复前：不显示兑换/大赛/活动，礼包都要确认
    private bool mShowExchangeAndRankAndActivity = false;
    /// <summary>
    /// Replaced by a fresh copy of each reply's codes.
    /// </summary>
    private List<uint> mNoConfirmCodes = new List<uint>();
    // 待上传的记录（每条一次连接）
    private uint mIAPAction;
    private uint mMoneyCount;
    private int mBagCode;

    public static CheatManager Instance()
    {
        if (mInstance == null) mInstance = new CheatManager();
        return mInstance;
    }

    // 向服务器取开关设置（后台进行，不显示加载遮挡）
    public void GetGoods()
    {
        ConnectToDo ctod = new ConnectToDo();
        ctod.mToDo = RequestGoods;
        LoginManager.Instance().ConnectServer(ctod, false);
    }

    public void UploadIAPCode(uint iapAction, uint moneyCount)
    {
        // The callback reads these fields when it runs, not when it is queued.
        mIAPAction = iapAction;
        mMoneyCount = moneyCount;
        ConnectToDo ctod = new ConnectToDo();
        ctod.mToDo = RequestUploadIAPCode;
        LoginManager.Instance().ConnectServer(ctod, false);
    }

    // 礼包购买成功
    public void UploadChestBag(int code)
    {
        mBagCode = code;
        ConnectToDo ctod = new ConnectToDo();
        ctod.mToDo = RequestUploadChestBag;
        LoginManager.Instance().ConnectServer(ctod, false);
    }

    // 礼包下单
    public void OrderChestBag(int code)
    {
        // Shares mBagCode with UploadChestBag; whichever call ran last sets the code both
        // callbacks send.
        mBagCode = code;
        ConnectToDo ctod = new ConnectToDo();
        ctod.mToDo = RequestOrderChestBag;
        LoginManager.Instance().ConnectServer(ctod, false);
    }

    public bool IsShowExchangeAndRankAndActivity()
    {
        return mShowExchangeAndRankAndActivity;
    }

    // 礼包是否无需确认直接购买
    public bool IsNoConfirm(int code)
    {
        // Casting to uint matches the uint list; a negative code such as -1 becomes 4294967295.
        return mNoConfirmCodes.Contains((uint)code);
    }

    // 开关设置回复
    public void ReceiveGoods(G2C_GetGoods goods)
    {
        Singleton<NetworkManager>.Instance().EndClient();
        mShowExchangeAndRankAndActivity = goods.IsShowExchangeAndRankAndActivity();
        mNoConfirmCodes = new List<uint>(goods.GetNoConfirmCodes());

        // 主界面打开时按新开关刷新
        UipHome home = Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome)) as UipHome;
        // The page must exist and be visible; a hidden page is not refreshed here.
        if (home && home.IsVisible()) home.OnReceiveCheat();
    }

    // 上传回复
    public void ReceiveUploadResult(uint msgCode)
    {
        Singleton<NetworkManager>.Instance().EndClient();
    }

    private void RequestGoods()
    {
        // With no client nothing is sent, and the stored fields keep their values.
        if (G.GameClient_GS != null)
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_GET_GOODS, new C2G_GetGoods());
    }

    private void RequestUploadIAPCode()
    {
        if (G.GameClient_GS != null)
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_UPLOAD_IAPCODE, new C2G_UploadIAPCode(mIAPAction, mMoneyCount));
    }

    private void RequestUploadChestBag()
    {
        if (G.GameClient_GS != null)
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_UPLOAD_CHESTBAG, new C2G_ChestBag((uint)mBagCode));
    }

    private void RequestOrderChestBag()
    {
        if (G.GameClient_GS != null)
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_ORDER_CHESTBAG, new C2G_ChestBag((uint)mBagCode));
    }
}
