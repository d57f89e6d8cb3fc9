/*
 * Holds the open game server connections. On each Update it reads every frame each one returns and
 * routes it by message type to the manager handling that reply. mCurClient marks the connection
 * being read, so a handler's EndClient closes that one. CloseClient keeps mClients and
 * G.GameClient_GS in step.
 */
using System.Collections.Generic;

// 在主线程读取服务器回复，交给接收它的管理器
public class NetworkManager : Singleton<NetworkManager>
{
    // 打开的连接
    private List<GameClient> mClients = new List<GameClient>();
    // 正在分发回复的连接（EndClient 关闭它）
    private GameClient mCurClient = null;

    public void AddClient(GameClient client)
    {
        mClients.Add(client);
    }

    // 一次请求结束：关闭正在回复的连接（不在分发中则关闭当前连接）
    public void EndClient()
    {
        // During Dispatch this closes the client whose reply is being handled; outside it, the
        // shared game server client. With neither set, CloseClient returns at once.
        CloseClient(mCurClient ?? G.GameClient_GS);
    }

    public void OnApplicationQuit()
    {
        CloseAllSocket();
    }

    public void Update(float deltaTime)
    {
        // A copy, because handlers may add or close clients while the loop runs.
        GameClient[] clients = mClients.ToArray();
        for (int i = 0; i < clients.Length; i++)
        {
            uint msgType;
            byte[] body;
            mCurClient = clients[i];
            // Checking Contains stops reading a client as soon as a handler has closed it, even
            // with frames left.
            while (mClients.Contains(clients[i]) && clients[i].ReceiveFrame(out msgType, out body))
                Dispatch(msgType, body);
            mCurClient = null;
            // Checked after reading, so frames ReceiveFrame still returned are dispatched before a
            // dropped connection is closed.
            if (!clients[i].IsConnected()) CloseClient(clients[i]);
        }
    }

    public void CloseAllSocket()
    {
        GameClient[] clients = mClients.ToArray();
        for (int i = 0; i < clients.Length; i++) CloseClient(clients[i]);
        // Covers a G.GameClient_GS that was never added to mClients; one that was added is already
        // null here.
        if (G.GameClient_GS != null) CloseClient(G.GameClient_GS);
    }

    private void CloseClient(GameClient client)
    {
        if (client == null) return;
        client.Close();
        mClients.Remove(client);
        // Clears the shared reference so it does not keep pointing at a client closed here.
        if (G.GameClient_GS == client) G.GameClient_GS = null;
    }

    // 按消息类型交给接收者
    private void Dispatch(uint msgType, byte[] body)
    {
        uint code;
        // Message types not listed are ignored; every body handled here begins with a uint result
        // code.
        switch ((EClientDataType)msgType)
        {
        case EClientDataType.CDT_GET_LOTTERYCHSTINFO:
            // The result code is decoded but not passed on, here and in the other cases that hand
            // over only the message.
            ChestManager.Instance().ReceiveInfo(NetCodec.DecodeReply<G2C_GetLotteryChestInfo>(body, out code));
            break;
        case EClientDataType.CDT_OPEN_LOTTERYCHEST:
            G2C_OpenLotteryChest olc = NetCodec.DecodeReply<G2C_OpenLotteryChest>(body, out code);
            ChestManager.Instance().ReceiveChestReward(olc, code);
            break;
        case EClientDataType.CDT_UPLOAD_CHW_INFO:
            // A result code of 1 counts as success; any other value goes to the fail handler.
            if (NetCodec.ReplyCode(body) == 1) ChestManager.Instance().OnSubmitUserInfoEnd();
            else ChestManager.Instance().OnSubmitUserInfoFail();
            break;
        case EClientDataType.CDT_SEND_CUSTOM_SERVICE:
            G2C_SendCustomService scs = NetCodec.DecodeReply<G2C_SendCustomService>(body, out code);
            CustomServiceManager.Instance().NetReceiveCustomService(scs, code);
            break;
        case EClientDataType.CDT_GET_RANKINFO:
            PlayerRankerManager.Instance().ReceiveRankInfo(NetCodec.DecodeReply<G2C_GetRankInfo>(body, out code));
            break;
        case EClientDataType.CDT_WINNER_LIST:
            PlayerRankerManager.Instance().ReceiveWinnerList(NetCodec.DecodeReply<G2C_WinnerList>(body, out code));
            break;
        case EClientDataType.CDT_TOP_LIST:
            PlayerRankerManager.Instance().ReceiveRankingList(NetCodec.DecodeReply<G2C_TopList>(body, out code));
            break;
        case EClientDataType.CDT_UPLOAD_SCORE:
            if (NetCodec.ReplyCode(body) == 1) PlayerRankerManager.Instance().UploadSuccess();
            else PlayerRankerManager.Instance().UploadFail();
            break;
        case EClientDataType.CDT_GET_RANKAWARD:
            G2C_GetRankAward gra = NetCodec.DecodeReply<G2C_GetRankAward>(body, out code);
            PlayerRankerManager.Instance().Process_ReceiveRankAward(gra, code);
            break;
        case EClientDataType.CDT_NOTICE_MSG:
            GamePusherManager.Instance().ReceivePushUnit(NetCodec.DecodeReply<G2C_NoticeMsg>(body, out code));
            break;
        case EClientDataType.CDT_GET_GOODS:
            CheatManager.Instance().ReceiveGoods(NetCodec.DecodeReply<G2C_GetGoods>(body, out code));
            break;
        case EClientDataType.CDT_UPLOAD_IAPCODE:
        case EClientDataType.CDT_UPLOAD_CHESTBAG:
        case EClientDataType.CDT_ORDER_CHESTBAG:
            // These three uploads share one handler, which gets only the raw result code.
            CheatManager.Instance().ReceiveUploadResult(NetCodec.ReplyCode(body));
            break;
        case EClientDataType.CDT_ACTIVE_EXCHANGE:
            G2C_ActiveExChange gae = NetCodec.DecodeReply<G2C_ActiveExChange>(body, out code);
            ActiveExChangeManager.Instance().ReceiveExchange(gae, code);
            break;
        }
    }
}
