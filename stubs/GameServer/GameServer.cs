// Stand-in for the game server: answers each request from what it carries and from its own small state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;

public class GameServer
{
    // 开宝箱价格与大赛成绩密钥（与客户端相同）
    private const uint CHEST_COST = 20000;
    private const int UPLOAD_SCORE_KEYS = 23692;
    // 本期大赛：地图、类型、奖品车、圈数、限时（百分之一秒）
    private const uint EVENT_MAP_ID = 1;
    private const uint EVENT_KIND_ID = 1;
    private const uint EVENT_CAR_ID = 12003;
    private const uint EVENT_LAPS = 3;
    private const uint EVENT_RACE_TIME = 9000;
    // 大赛奖励里的道具（兑换表外部ID）
    private const uint AWARD_ITEM_ID = 1;
    private const string CHEST_REWARD_CFG = "Resources/config/ChestCfg/ChestRewardCfg";

    // Opens per player per day before code 1003.
    public int mDailyChestLimit = 10;
    // The goods flag for IsShowExchangeAndRankAndActivity.
    public bool mShowExchangeAndRankAndActivity = true;

    private class Player
    {
        public string mName = string.Empty;
        public string mMobile = string.Empty;
        public DateTime mChestDay;
        public int mChestOpens;
        public bool mAwardGot;
        public HashSet<uint> mBoughtBags = new HashSet<uint>();
        public List<uint> mOrderedBags = new List<uint>();
        public uint mPaidMoney;
        public List<string> mFeedback = new List<string>();
    }

    private readonly object mLock = new object();
    private readonly Dictionary<string, Player> mPlayers = new Dictionary<string, Player>();
    // 每个名字的最好成绩
    private readonly Dictionary<string, uint> mBestScores = new Dictionary<string, uint>();
    private readonly Dictionary<string, G2C_ActiveExChange> mCdKeys = new Dictionary<string, G2C_ActiveExChange>();
    private readonly HashSet<string> mUsedCdKeys = new HashSet<string>();
    private G2C_NoticeMsg mNotice;
    private readonly Random mRandom = new Random();
    private List<KeyValuePair<int, float>> mChestRewards;
    // Rewards of the mystery gift type, won with code 1015 (the client then asks for a phone number).
    private readonly HashSet<int> mMysteryRewards = new HashSet<int>();

    private TcpListener mListener;
    private Thread mAcceptThread;
    private readonly List<TcpClient> mConnections = new List<TcpClient>();
    private volatile bool mRunning;

    public int Port { get; private set; }

    // Starts listening on 127.0.0.1 (port 0 takes a free one; see Port).
    public static GameServer Start(int port)
    {
        GameServer server = new GameServer();
        server.mNotice = new G2C_NoticeMsg("Notice",
            "Server started " + DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + ".", string.Empty);
        server.mNotice.ucSwitch = 1;
        server.mNotice.ucDialogType = 1;
        server.mListener = new TcpListener(IPAddress.Loopback, port);
        server.mListener.Start();
        server.Port = ((IPEndPoint)server.mListener.LocalEndpoint).Port;
        server.mRunning = true;
        server.mAcceptThread = new Thread(server.AcceptLoop) { IsBackground = true, Name = "GameServer" };
        server.mAcceptThread.Start();
        return server;
    }

    public void Stop()
    {
        mRunning = false;
        mListener.Stop();
        lock (mConnections)
        {
            foreach (TcpClient c in mConnections) c.Close();
            mConnections.Clear();
        }
    }

    // The notice pushed with the goods reply (null: none).
    public void SetNotice(G2C_NoticeMsg notice)
    {
        lock (mLock) mNotice = notice;
    }

    // A CD key the server accepts once, with what it gives.
    public void AddCdKey(string cdkey, G2C_ActiveExChange award)
    {
        lock (mLock) mCdKeys[cdkey] = award;
    }

    private void AcceptLoop()
    {
        while (mRunning)
        {
            TcpClient client;
            try
            {
                client = mListener.AcceptTcpClient();
            }
            catch (SocketException) { return; }
            catch (ObjectDisposedException) { return; }
            lock (mConnections) mConnections.Add(client);
            new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServer-conn" }.Start();
        }
    }

    // One connection: the login frame names the player, then each request gets its replies.
    private void Serve(TcpClient client)
    {
        string playerId = string.Empty;
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] header = new byte[NetCodec.HEADER_LEN];
            while (mRunning)
            {
                stream.ReadExactly(header, 0, header.Length);
                uint msgType = BitConverter.ToUInt32(header, 0);
                byte[] body = new byte[BitConverter.ToUInt32(header, 4)];
                stream.ReadExactly(body, 0, body.Length);
                if (msgType == (uint)EClientDataType.CDT_LOGIN)
                {
                    playerId = NetCodec.Decode<C2G_Login>(body).GetPlayerId() ?? string.Empty;
                    continue;
                }
                List<byte[]> replies;
                lock (mLock) replies = Answer(GetPlayer(playerId), msgType, body);
                foreach (byte[] frame in replies) stream.Write(frame, 0, frame.Length);
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        finally
        {
            lock (mConnections) mConnections.Remove(client);
            client.Close();
        }
    }

    private Player GetPlayer(string playerId)
    {
        Player player;
        if (!mPlayers.TryGetValue(playerId, out player))
        {
            player = new Player();
            mPlayers[playerId] = player;
        }
        return player;
    }

    private static byte[] Reply(EClientDataType msgType, uint msgCode, object msg)
    {
        return NetCodec.MakeFrame((uint)msgType, NetCodec.EncodeReply(msgCode, msg));
    }

    private List<byte[]> Answer(Player player, uint msgType, byte[] body)
    {
        List<byte[]> replies = new List<byte[]>();
        EClientDataType type = (EClientDataType)msgType;
        switch (type)
        {
        case EClientDataType.CDT_GET_LOTTERYCHSTINFO:
        {
            int left = Math.Max(0, mDailyChestLimit - ChestOpensToday(player));
            string info = "Chests left today: " + left + "/" + mDailyChestLimit;
            replies.Add(Reply(type, 1, new G2C_GetLotteryChestInfo(info, (uint)GrandPrizeId())));
            break;
        }
        case EClientDataType.CDT_OPEN_LOTTERYCHEST:
        {
            C2G_OpenLotteryChest request = NetCodec.Decode<C2G_OpenLotteryChest>(body);
            if (ChestOpensToday(player) >= mDailyChestLimit)
            {
                replies.Add(Reply(type, 1003, new G2C_OpenLotteryChest(request.unCoin, string.Empty, 0)));
                break;
            }
            // Too few coins for the price: a code the client does not count as an open.
            if (request.unCoin < CHEST_COST)
            {
                replies.Add(Reply(type, 1002, new G2C_OpenLotteryChest(request.unCoin, string.Empty, 0)));
                break;
            }
            player.mChestOpens++;
            int rewardId = DrawChestReward();
            string winDest = "Chest reward " + rewardId + " won on " + DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            uint code = mMysteryRewards.Contains(rewardId) ? 1015u : 1u;
            replies.Add(Reply(type, code, new G2C_OpenLotteryChest(request.unCoin - CHEST_COST, winDest, rewardId)));
            break;
        }
        case EClientDataType.CDT_UPLOAD_CHW_INFO:
        {
            string mobile = NetCodec.Decode<C2G_UploadChestWinInfo>(body).GetMobileNum();
            if (!string.IsNullOrEmpty(mobile)) player.mMobile = mobile;
            replies.Add(Reply(type, string.IsNullOrEmpty(mobile) ? 0u : 1u, null));
            break;
        }
        case EClientDataType.CDT_SEND_CUSTOM_SERVICE:
        {
            string content = NetCodec.Decode<C2G_SendCustomService>(body).GetContent();
            bool empty = string.IsNullOrWhiteSpace(content);
            if (!empty) player.mFeedback.Add(content);
            replies.Add(Reply(type, empty ? 1018u : 1u, new G2C_SendCustomService()));
            break;
        }
        case EClientDataType.CDT_GET_RANKINFO:
        {
            string title = "Ranked race";
            string info = "Players ranked: " + mBestScores.Count + ". Win car " + EVENT_CAR_ID + ".";
            replies.Add(Reply(type, 1, new G2C_GetRankInfo(EVENT_MAP_ID, EVENT_KIND_ID, EVENT_CAR_ID, EVENT_LAPS,
                title, info, player.mAwardGot, RankOf(player.mName))));
            break;
        }
        case EClientDataType.CDT_TOP_LIST:
        {
            uint best;
            mBestScores.TryGetValue(player.mName, out best);
            replies.Add(Reply(type, 1, new G2C_TopList(RankOf(player.mName), best, EVENT_RACE_TIME, player.mName, player.mMobile)));
            break;
        }
        case EClientDataType.CDT_WINNER_LIST:
        {
            string[] names = mPlayers.Values.Where(p => p.mAwardGot).Select(p => p.mName).ToArray();
            replies.Add(Reply(type, 1, new G2C_WinnerList(names)));
            break;
        }
        case EClientDataType.CDT_UPLOAD_SCORE:
        {
            C2G_UploadScore upload = NetCodec.Decode<C2G_UploadScore>(body);
            upload.Decode(IEMKeysManager.Instance().GetKeys(UPLOAD_SCORE_KEYS));
            if (string.IsNullOrEmpty(upload.GetName()))
            {
                replies.Add(Reply(type, 0, null));
                break;
            }
            player.mName = upload.GetName();
            if (!string.IsNullOrEmpty(upload.GetMobile())) player.mMobile = upload.GetMobile();
            uint best;
            if (!mBestScores.TryGetValue(player.mName, out best) || upload.GetScore() > best)
                mBestScores[player.mName] = upload.GetScore();
            replies.Add(Reply(type, 1, null));
            break;
        }
        case EClientDataType.CDT_GET_RANKAWARD:
        {
            if (player.mAwardGot)
            {
                replies.Add(Reply(type, 1020, new G2C_GetRankAward()));
                break;
            }
            player.mAwardGot = true;
            uint rank = RankOf(player.mName);
            G2C_GetRankAward award = new G2C_GetRankAward(rank > 0 ? "Rank " + rank : "Entry");
            award.unAwardCoin = rank > 0 ? 1000 * (11 - Math.Min(rank, 10)) : 1000;
            award.unAwardDiamond = rank == 1 ? 50u : 10u;
            award.caItemID = new uint[] { AWARD_ITEM_ID };
            award.caItemCnt = new uint[] { rank > 0 && rank <= 3 ? 3u : 1u };
            replies.Add(Reply(type, 1, award));
            break;
        }
        case EClientDataType.CDT_GET_GOODS:
        {
            // The notice goes first, so it is in before the goods reply ends the exchange.
            if (mNotice != null) replies.Add(Reply(EClientDataType.CDT_NOTICE_MSG, 1, mNotice));
            replies.Add(Reply(type, 1, new G2C_GetGoods(mShowExchangeAndRankAndActivity, player.mBoughtBags.ToArray())));
            break;
        }
        case EClientDataType.CDT_UPLOAD_IAPCODE:
            player.mPaidMoney += NetCodec.Decode<C2G_UploadIAPCode>(body).GetMoneyCount();
            replies.Add(Reply(type, 1, null));
            break;
        case EClientDataType.CDT_UPLOAD_CHESTBAG:
            player.mBoughtBags.Add(NetCodec.Decode<C2G_ChestBag>(body).GetCode());
            replies.Add(Reply(type, 1, null));
            break;
        case EClientDataType.CDT_ORDER_CHESTBAG:
            player.mOrderedBags.Add(NetCodec.Decode<C2G_ChestBag>(body).GetCode());
            replies.Add(Reply(type, 1, null));
            break;
        case EClientDataType.CDT_ACTIVE_EXCHANGE:
        {
            string cdkey = NetCodec.Decode<C2G_ActiveExChange>(body).GetCdkey();
            G2C_ActiveExChange award;
            if (!mCdKeys.TryGetValue(cdkey, out award))
                replies.Add(Reply(type, 1021, new G2C_ActiveExChange()));
            else if (mUsedCdKeys.Contains(cdkey))
                replies.Add(Reply(type, 1022, new G2C_ActiveExChange()));
            else
            {
                mUsedCdKeys.Add(cdkey);
                replies.Add(Reply(type, 1, award));
            }
            break;
        }
        }
        return replies;
    }

    private int ChestOpensToday(Player player)
    {
        if (player.mChestDay != DateTime.Today)
        {
            player.mChestDay = DateTime.Today;
            player.mChestOpens = 0;
        }
        return player.mChestOpens;
    }

    // 1 + the names with a better best score; 0 for a player with no uploaded score.
    private uint RankOf(string name)
    {
        uint best;
        if (string.IsNullOrEmpty(name) || !mBestScores.TryGetValue(name, out best)) return 0;
        return 1 + (uint)mBestScores.Values.Count(s => s > best);
    }

    // The game's chest reward table: (RewardId, rewardRatio) of each ELEM.
    private List<KeyValuePair<int, float>> ChestRewards()
    {
        if (mChestRewards != null) return mChestRewards;
        mChestRewards = new List<KeyValuePair<int, float>>();
        string path = Path.Combine(AppContext.BaseDirectory, CHEST_REWARD_CFG);
        if (!File.Exists(path)) path += ".xml";
        if (!File.Exists(path)) return mChestRewards;
        foreach (XElement elem in XDocument.Load(path).Descendants("ELEM"))
        {
            int id;
            float ratio;
            int.TryParse((string)elem.Attribute("RewardId"), NumberStyles.Integer, CultureInfo.InvariantCulture, out id);
            float.TryParse((string)elem.Attribute("rewardRatio"), NumberStyles.Float, CultureInfo.InvariantCulture, out ratio);
            if (id != 0) mChestRewards.Add(new KeyValuePair<int, float>(id, ratio));
            if ((string)elem.Attribute("rewardType") == ((int)ERewardType.RT_MysteriGift).ToString()) mMysteryRewards.Add(id);
        }
        return mChestRewards;
    }

    // A reward drawn by the table's ratios.
    private int DrawChestReward()
    {
        List<KeyValuePair<int, float>> rewards = ChestRewards();
        float value = (float)mRandom.NextDouble() * rewards.Sum(r => r.Value);
        foreach (KeyValuePair<int, float> reward in rewards)
        {
            if (value < reward.Value) return reward.Key;
            value -= reward.Value;
        }
        return rewards.Count > 0 ? rewards[rewards.Count - 1].Key : 0;
    }

    // The grand prize is the rarest reward.
    private int GrandPrizeId()
    {
        List<KeyValuePair<int, float>> rewards = ChestRewards();
        return rewards.Count > 0 ? rewards.OrderBy(r => r.Value).First().Key : 0;
    }
}
