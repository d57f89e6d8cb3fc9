/*
 * Exchanging a key runs in steps that share mCdkey. DoExchange stores the key and asks
 * LoginManager to connect, NetRequestExchange sends it over the game-server client once connected,
 * and NetExchangeFail shows an error otherwise. ReceiveExchange then closes the client and the
 * loading dialog, gives the award for code 1 and shows one dialog. The table is loaded when
 * Instance() first builds the manager, so no lookup runs before it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// CD-key exchange and the exchange table (config/ExChange/ExChangeCfg): DoExchange sends the key,
/// the server's reply (ReceiveExchange) gives the coins, gems and items the key is worth and a
/// dialog says what was given or why not. The table also turns the item ids of ranking awards into
/// what they give (LookupByOuterId).
/// </summary>
public class ActiveExChangeManager
{
    private const string EXCHANGE_CFG = "config/ExChange/ExChangeCfg";

    private static ActiveExChangeManager mInstance = null;

    /// <summary>
    /// Keyed by OuterId; a later ELEM with the same OuterId replaces the earlier one.
    /// </summary>
    private Dictionary<int, ExChangeCfg> mCfgDict = new Dictionary<int, ExChangeCfg>();

    // 正在兑换的 CD-key
    private string mCdkey = string.Empty;

    public static ActiveExChangeManager Instance()
    {
        if (mInstance == null) mInstance = new ActiveExChangeManager();
        return mInstance;
    }

    public ActiveExChangeManager()
    {
        // A missing or unreadable table leaves the dictionary empty, so every lookup returns null
        // and a granted key gives only coins and gems.
        LoadConfig();
    }

    private void LoadConfig()
    {
        ConfigXml configXml = new ConfigXml(EXCHANGE_CFG);
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("ExChangeCfg")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            ExChangeCfg cfg = new ExChangeCfg();
            cfg.mOuterId = configXml.GetAttrib_Int("OuterId", 0);
            cfg.mItemType = configXml.GetAttrib_Int("ItemType", 0);
            cfg.mInnerId = configXml.GetAttrib_Int("InnerId", 0);
            cfg.mitemName = configXml.GetAttrib("ItemName");
            mCfgDict[cfg.mOuterId] = cfg;
        }
        configXml.Close();
    }

    /// <summary>
    /// What the server's item id gives; null when the table has no such id.
    /// </summary>
    public ExChangeCfg LookupByOuterId(int outerId)
    {
        ExChangeCfg cfg;
        return mCfgDict.TryGetValue(outerId, out cfg) ? cfg : null;
    }

    public void DoExchange(string cdkey)
    {
        // Held for NetRequestExchange, which runs later; a second DoExchange before that
        // overwrites the key to send.
        mCdkey = cdkey;
        ConnectToDo ctod = new ConnectToDo();
        ctod.mToDo = NetRequestExchange;
        ctod.mFailToDo = NetExchangeFail;
        // ctod carries both callbacks; the request is sent only from mToDo.
        LoginManager.Instance().ConnectServer(ctod);
    }

    /// <summary>
    /// The server's answer: code 1 gives the award; 1021 (no such key) and 1022 (key already used)
    /// and any other code give nothing. Each shows its dialog.
    /// </summary>
    public void ReceiveExchange(G2C_ActiveExChange serverMsg, uint msgCode)
    {
        // A null message returns before the client or the loading dialog is closed.
        if (serverMsg == null) return;
        Singleton<NetworkManager>.Instance().EndClient();
        SystemCaller.Instance().CancelLoadingDialog();

        string text;
        switch (msgCode)
        {
        // GiveAward and GenRewardString walk the same item list, so an id missing from the table
        // is neither given nor shown.
        case 1:
            GiveAward(serverMsg);
            text = GenRewardString(serverMsg);
            break;
        case 1021:
            text = GameMessageManager.Instance().GetString(1217);
            break;
        case 1022:
            text = GameMessageManager.Instance().GetString(1301);
            break;
        default:
            text = GameMessageManager.Instance().GetString(1302);
            break;
        }
        ResultPop(text);
    }

    private void NetRequestExchange()
    {
        // Without a game-server client nothing is sent.
        if (G.GameClient_GS != null)
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_ACTIVE_EXCHANGE, new C2G_ActiveExChange(mCdkey));
    }

    private void NetExchangeFail()
    {
        ResultPop(GameMessageManager.Instance().GetString(1219));
    }

    // The items by the exchange table, as the ranking award gives them.
    private void GiveAward(G2C_ActiveExChange serverMsg)
    {
        // Only an amount above zero after the cast to int is added.
        if ((int)serverMsg.unAwardCoin > 0)
            WalletManager.Instance().MoneyAddition((int)serverMsg.unAwardCoin);
        if ((int)serverMsg.unAwardDiamond > 0)
            WalletManager.Instance().GemAddition((int)serverMsg.unAwardDiamond);
        for (int i = 0; i < serverMsg.caItemID.Length; i++)
        {
            // caItemCnt is read at the same index i, so each id pairs with the count at its
            // position.
            ExChangeCfg cfg = LookupByOuterId(Convert.ToInt32(serverMsg.caItemID[i]));
            if (cfg == null) continue;
            int count = Convert.ToInt32(serverMsg.caItemCnt[i]);
            // Props (type 1, inner ids 1 to 4) and fragments (type 6) take the count; cars,
            // characters and pets (types 2, 3 and 5) are unlocked once and ignore the count; any
            // other type gives nothing. For example, type 1 with inner id 2 and count 3 calls
            // PropAddition(2, 3).
            switch (cfg.mItemType)
            {
            case 1:
                if (cfg.mInnerId >= 1 && cfg.mInnerId <= 4)
                    PlayerInfoManager.Instance().PropAddition(cfg.mInnerId, count);
                break;
            case 2:
                if (!GarageManager.Instance().IsBuyCar(cfg.mInnerId))
                    GarageManager.Instance().AddBuyCar(cfg.mInnerId);
                break;
            case 3:
                if (!CharacterManager.Instance().IsOwnedCharacter(cfg.mInnerId))
                    CharacterManager.Instance().UnlockCharacter(cfg.mInnerId);
                break;
            case 5:
                if (!PetManager.Instance().IsOwnedPet((uint)cfg.mInnerId))
                    PetManager.Instance().UnlockPet((uint)cfg.mInnerId);
                break;
            case 6:
                FragmentManager.Instance().AddFragmentCnt(count);
                FragmentManager.Instance().SaveFragmentCnt();
                break;
            }
        }
    }

    private string GenRewardString(G2C_ActiveExChange serverMsg)
    {
        // Example: 100 coins, no gems and one listed item with count 2 build the header + "100" +
        // the coin word + two spaces + the item name + " X2,", and TrimEnd drops the final comma.
        string gift = GameMessageManager.Instance().GetString(1227);
        if ((int)serverMsg.unAwardCoin > 0)
            gift = gift + serverMsg.unAwardCoin + GameMessageManager.Instance().GetString(1184) + "  ";
        if ((int)serverMsg.unAwardDiamond > 0)
            gift = gift + serverMsg.unAwardDiamond + GameMessageManager.Instance().GetString(1185) + "\n";
        for (int i = 0; i < serverMsg.caItemID.Length; i++)
        {
            ExChangeCfg cfg = LookupByOuterId(Convert.ToInt32(serverMsg.caItemID[i]));
            if (cfg != null)
                gift = gift + cfg.mitemName + " X" + serverMsg.caItemCnt[i] + ",";
        }
        return gift.TrimEnd(',');
    }

    private void ResultPop(string text)
    {
        CallSysDialog sysDialog = new CallSysDialog();
        sysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
        sysDialog.mText = text;
        sysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(sysDialog);
    }
}
