/*
 * Keeps the client-side state for a ranked racing contest in one lazily created shared instance:
 * the contest info, the top list, the winner list, the player's name, mobile number and best
 * score, and the SIM and device codes. Server work goes through LoginManager.ConnectServer with
 * callbacks, where the success callback sends a request and the public Receive methods cache a
 * reply, close the loading dialog and the connection, then push it to every registered IRanker.
 * Each push runs between BeginNotify and EndNotify, so a listener that unregisters during the loop
 * is only removed afterwards. Score upload, award claims and starting a rank match use the same
 * connect-then-send pattern.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Boo.Lang.Runtime;

[Serializable]
public class PlayerRankerManager
{//领奇车
	/// <summary>
	/// Cache lifetime of the top list in seconds, compared against Time.realtimeSinceStartup: 30*60
	/// gives 1800, so a fetched list is reused for half an hour.
	/// </summary>
	private  readonly  int        GET_LIST_TIME_INTERVAL = 30*60;
	[NonSerialized]
	public const       int        MOBILE_LEN = 11;
	
	[NonSerialized]
	private static PlayerRankerManager      mInstance;

	/// <summary>
	/// Plain flag behind GetIsRemindTipMsg and SetIsRemindTipMsg; nothing else in this class reads
	/// it.
	/// </summary>
	private bool misRemindTipMsg = false;	
	/// <summary>
	/// When true, UpdateUserMobileNum ignores numbers arriving with the top list, so a number
	/// already set is kept.
	/// </summary>
	private bool misLockMobile = false;
	/// <summary>
	/// Empty until SetIMSICode gets a non-empty value; IsGetCode and IsTel both treat empty as not
	/// yet known.
	/// </summary>
	private String mIMSICode = String.Empty;
	private String mIMEICode = String.Empty;
	
	//Notify list
	private List<IRanker> mNotifyList = new List<IRanker>();
	/// <summary>
	/// Listeners that asked to unregister while a notification loop was running; EndNotify drains
	/// it.
	/// </summary>
	private List<IRanker> mPendingDelList = new List<IRanker>();
	/// <summary>
	/// True only between BeginNotify and EndNotify, and UnRegisterNotify checks it to defer
	/// removals.
	/// </summary>
	private bool mLockNotify = false;
	
	/// <summary>
	/// Holds the cached top list together with the realtime second at which it arrived, which
	/// NeedRefreshList compares to decide whether to refetch.
	/// </summary>
	private RankResult               mResult = new RankResult();
	private UserUnit                 mUserUnit = new UserUnit();
	/// <summary>
	/// Null until ReceiveRankInfo stores a reply; the getters fall back to 0, 1 or empty while it
	/// is null.
	/// </summary>
	private G2C_GetRankInfo          mRankInfo = null;
	private G2C_WinnerList           mWinnerList = null;
	private PlayerActionRecorder     mRecorder = null;
	/// <summary>
	/// Settings key under which the challenge count is stored, so the count survives restarts.
	/// </summary>
	private readonly   String        RANKER_CHANLLENGE = "Ranker_Times";
	private uint                     mChanllengeTimes = 0;

	/// <summary>
	/// In-memory call counter for CheckRankSum, reset only when the process restarts.
	/// </summary>
	private int rankSum = 0;

	//singleton
	public static PlayerRankerManager Instance()
	{
		// Created on first use; the public constructor below also lets other code build separate
		// instances.
		if (mInstance == null)
		{
			mInstance = new PlayerRankerManager();
		}
		return mInstance;
	}

	public PlayerRankerManager()
	{
		// Loads the stored challenge count at construction, so the first Instance() call already
		// reflects earlier sessions.
		mChanllengeTimes = PlayerSettingsManager.Instance().GetUInt(RANKER_CHANLLENGE);
	}

	public virtual uint GetChanllengeTimes()
	{
		return mChanllengeTimes;
	}

	public virtual void UpdateChanllengeTime()
	{
		// Pre-increments before storing, so a stored 3 becomes 4 in both the field and the
		// settings, and Save writes it out at once.
		PlayerSettingsManager.Instance().SetUInt(RANKER_CHANLLENGE, ++mChanllengeTimes);
		PlayerSettingsManager.Instance().Save();
	}


	public virtual void SetRecorder(PlayerActionRecorder recorder)
	{
		mRecorder = recorder;
	}

	public virtual PlayerActionRecorder GetRecorder()
	{
		return mRecorder;
	}


	public virtual bool GetIsRemindTipMsg()
	{
		return misRemindTipMsg;
	}

	public virtual void SetIsRemindTipMsg(bool value)
	{
		misRemindTipMsg = value;
	}

	//[Member Function]

	//////////////////////////////////////////////////////////////////////////
	//get ranking info & top10

	//get player name
	public virtual string GetPlayerName()
	{
		return GetUserName();
	}

	//get player rank
	public virtual uint GetPlayerRank()
	{
		// Rank comes from the cached top list; 0 means no list has been received yet.
		return mResult == null || mResult.list == null ? 0 : mResult.list.GetRank();
	}

	//get player score
	public virtual uint GetPlayerScore()
	{
		return mResult == null || mResult.list == null ? 0 : mResult.list.GetScore();
	}

	public virtual uint GetMapId()
	{
		return mRankInfo == null ? 0 : mRankInfo.GetMapId();
	}

	public virtual uint GetKindId()
	{
		return mRankInfo == null ? 0 : mRankInfo.GetKindId();
	}

	public virtual uint GetCarId()
	{
		return mRankInfo == null ? 0 : mRankInfo.GetCarId();
	}

	public virtual uint GetLaps()
	{
		// Falls back to one lap, not zero, so BeginMatch still builds a playable race before any
		// info arrives.
		return mRankInfo == null ? 1 : mRankInfo.GetLaps();
	}

	public virtual float GetMaxRaceTime()
	{
		// The race time is cut to a whole number by the int cast before becoming a float;
		// GetRaceTimeScore subtracts from this value.
		if (mResult.list != null)
			return (float)(int)mResult.list.GetRaceTime();
		return 0;
	}
	
	//get rank info
	public virtual string GetRankInfoContent()
	{
		return mRankInfo == null ? String.Empty : mRankInfo.GetInfo();
	}
	//get tilte
	public virtual string GetRankInfoTitle()
	{
		return mRankInfo == null ? String.Empty : mRankInfo.GetTitle();
	}
	public virtual bool HasAwardNotGet()
	{
		return mRankInfo != null && mRankInfo.HasAwardNotGet();
	}
	public virtual uint GetLastAwardRank()
	{
		return mRankInfo == null ? 0 : mRankInfo.GetPreRank();
	}

	//request rank info
	public virtual void RequestInfo()
	{
		// Once ReceiveRankInfo has cached the info, later calls replay it to the listeners with no
		// network traffic; there is no expiry for it.
		if (mRankInfo != null)
			ReceiveRankInfo(mRankInfo);
		else
		{
			ConnectToDo conn = new ConnectToDo();
			conn.mToDo = OnGetRankingInfoSucc;
			conn.mFailToDo = OnGetRankingInfoFail;
			LoginManager.Instance().ConnectServer(conn);
		}
	}

	public virtual void ReceiveRankInfo(G2C_GetRankInfo rankInfo)
	{
		// Closes the loading dialog and the network client before storing, so the UI unblocks
		// whether or not any listener is registered.
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();

		this.mRankInfo = rankInfo;

		// The loop reads Count on each pass, so a listener registered during a callback is also
		// called in this pass, while an unregister is deferred.
		this.BeginNotify();
		for (int i = 0; i < mNotifyList.Count; ++i)
			mNotifyList[i].UpdateRankerText(rankInfo);
		this.EndNotify();
	}

	private void OnGetRankingInfoSucc()
	{
		// Sends nothing if the game-server client is missing.
		if (G.GameClient_GS != null)
			G.GameClient_GS.SendData(5007, new C2G_GetRankInfo());
	}

	public virtual void OnGetRankingInfoFail()
	{
		CallSysDialog signal = new CallSysDialog();
		signal.mTitle   = GameMessageManager.Instance().GetString(1132);
		signal.mText    = GameMessageManager.Instance().GetString(1133);
		signal.mOKText  = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(signal);
	}

	//////////////////////////////////////////////////////////////////////////
	//get winner list
	public virtual void RequestWinnerList()
	{
		// Unlike the rank info and the top list, the winner list is never served from cache; every
		// call connects again.
		RequestWinnerListNow();
	}

	public virtual void ReceiveWinnerList(G2C_WinnerList winnerList)
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();

		this.mWinnerList = winnerList;

		this.BeginNotify();
		for (int i = 0; i < mNotifyList.Count; ++i)
			mNotifyList[i].UpdateWinnerList(winnerList);
		this.EndNotify();
	}

	private void RequestWinnerListNow()
	{
		ConnectToDo conn = new ConnectToDo();
		conn.mToDo = OnGetWinnerListSucc;
		conn.mFailToDo = OnGetWinnerListFail;
		LoginManager.Instance().ConnectServer(conn);
	}

	private void OnGetWinnerListSucc()
	{
		if (G.GameClient_GS != null)
			G.GameClient_GS.SendData(5015, new C2G_WinnerList());
	}

	public virtual void OnGetWinnerListFail()
	{
		CallSysDialog signal = new CallSysDialog();
		signal.mTitle   = GameMessageManager.Instance().GetString(1132);
		signal.mText    = GameMessageManager.Instance().GetString(1200);
		signal.mOKText  = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(signal);
	}

	//////////////////////////////////////////////////////////////////////////
	//get top10
	public virtual void RequestRankingList()
	{
		// Replays the cached list while it is younger than GET_LIST_TIME_INTERVAL; otherwise
		// fetches with the connection dialog shown.
		if (NeedRefreshList() == false)
			ReceiveRankingList(mResult.list);
		else
			RequestRankingListNow(true);
	}

	public virtual void ReceiveRankingList(G2C_TopList topList)
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();

		// Only a list from the server is stamped; a replay of the cached list keeps its time.
		if (mResult.list != topList)
			mResult.getTime = Time.realtimeSinceStartup;
		mResult.list = topList;

		// A received list also updates the local profile: name, best score and, unless locked,
		// mobile number.
		UpdateUserName(topList.GetName());
		UpdateBestScore(topList.GetScore());
		UpdateUserMobileNum(topList.GetMobile());

		this.BeginNotify();
		for (int i = 0; i < mNotifyList.Count; ++i)
			mNotifyList[i].UpdateRanker(topList);
		this.EndNotify();
	}

	private void RequestRankingListNow(bool showDialog)
	{
		ConnectToDo conn = new ConnectToDo();
		conn.mToDo = OnGetRankingListSucc;
		conn.mFailToDo = OnGetRankingListFail;
		// showDialog is passed through to ConnectServer; UploadSuccess refreshes with false so no
		// second dialog appears after an upload.
		LoginManager.Instance().ConnectServer(conn, showDialog);
	}

	private void OnGetRankingListSucc()
	{
		if (G.GameClient_GS != null)
			G.GameClient_GS.SendData(5003, new C2G_TopList());
	}

	public virtual void OnGetRankingListFail()
	{
		CallSysDialog signal = new CallSysDialog();
		signal.mTitle   = GameMessageManager.Instance().GetString(1132);
		signal.mText    = GameMessageManager.Instance().GetString(1134);
		signal.mOKText  = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(signal);
	}

	//////////////////////////////////////////////////////////////////////////
	//upload score

	public virtual void ReceiveUploadScore(int result)
	{
		this.BeginNotify();
		for (int i = 0; i < mNotifyList.Count; ++i)
			mNotifyList[i].UpdateRankScore(result);
		this.EndNotify();
	}

	public virtual bool NeedRefreshList()
	{
		// Example: a list stamped at 100 s is reused at 1000 s, since 900 is under 1800, and
		// refetched at 1900 s; a null list always asks for a refetch.
		return (mResult.list == null || ((Time.realtimeSinceStartup - mResult.getTime) >= GET_LIST_TIME_INTERVAL)) ? true : false;
	}

	public virtual String GetUserMobileNum()
	{
		return mUserUnit == null ? String.Empty : mUserUnit.mMobileNum;
	}

	public virtual String GetUserName()
	{
		return mUserUnit == null ? String.Empty : mUserUnit.mCharName;
	}

	public virtual void UpdateUserName(String str)
	{
		if (mUserUnit != null)
		{
			// A name sent by the server wins; an empty one makes a local name from a fixed message
			// string plus the end of the device id.
			if (!String.IsNullOrEmpty(str))
				mUserUnit.mCharName = str;
			else
			{
				//generate user name
				string deviceId = SysInfo.GetDeviceId();
				if (String.IsNullOrEmpty(deviceId))
					mUserUnit.mCharName = GameMessageManager.Instance().GetString(1047);
				else
				{
					String str2 = deviceId;
					// Keeps only the last four characters: an id of seven characters drops its
					// first three, and ids of four or fewer are used whole.
					if (str2.Length > 4)
						str2 = str2.Remove(0, str2.Length - 4);
					mUserUnit.mCharName = GameMessageManager.Instance().GetString(1047) + str2;
				}
			}
		}
	}

	public virtual void UpdateUserMobileNum(String mobile)
	{
		// Empty numbers are ignored, so a list without a mobile number never clears one already
		// stored.
		if (mUserUnit != null && !String.IsNullOrEmpty(mobile) && !misLockMobile)
			mUserUnit.mMobileNum = mobile;
	}

	/// <summary>
	/// 服务器下传了手机号，本地不再修改号码
	/// </summary>
	/// <param name="value"></param>
	public virtual void SetIsLockMobile(bool value)
	{
		misLockMobile = value;
	}

	public virtual uint GetBestScore()
	{
		return mUserUnit == null ? 0 : mUserUnit.mBestScore;
	}

	public virtual void UpdateBestScore(uint score)
	{
		if (mUserUnit != null)
			mUserUnit.mBestScore = score;
	}

	public virtual bool IsGotRankingInfo()
	{
		return (mRankInfo != null);
	}

	public virtual bool IsGotRankingList()
	{
		return (mResult.list != null);
	}

	public virtual void CheckRankSum()
	{
		// 统计奇车领取大赛是否是第一次领取;
		rankSum++;
		// The reminder fires from the second call onward, and only while car 12003 is not owned
		// and both PlayerInfoManager checks pass.
		if (rankSum >= 2 && !GarageManager.Instance().IsBuyCar(12003)
			&& (PlayerInfoManager.Instance().IsHighCarBag()
			&& PlayerInfoManager.Instance().IsRemindCar()))
		{
			PlayerInfoManager.Instance().RemindCar();
		}
	}

	public virtual void SetIMSICode(String str)
	{
		//追加GetIMSICode判断，因为iOS上可能存在不能判断IMSI的情况，imsi为空时也结束此步操作
		Debug.Log("imsi-" + str);

		// An empty value leaves the previous IMSI and device id untouched and sends no
		// notification.
		if (String.IsNullOrEmpty(str))
			return;

		mIMSICode = str;
		// The device id is refreshed together with the IMSI so the listeners see a matching pair.
		mIMEICode = SysInfo.GetDeviceId();

		NotifyGetCode();
	}

	public virtual string GetIMEICode()
	{
		// Reads the device id lazily, so this works even when SetIMSICode was never called.
		if (String.IsNullOrEmpty(mIMEICode))
			mIMEICode = SysInfo.GetDeviceId();

		return mIMEICode;
	}

	public virtual string GetIMSICode()
	{
		return mIMSICode;
	}

	public virtual bool IsGetCode()
	{
		return !String.IsNullOrEmpty(mIMSICode);
	}

	//SIM卡是否是中国电信卡
	public virtual bool IsTel()
	{
		// Outside play mode the answer is always false, whatever code is stored.
		if (!Application.isPlaying)
			return false;

		// Tests only the leading digits of the stored IMSI; an empty code gives false.
		bool result = !String.IsNullOrEmpty(mIMSICode) ? mIMSICode.StartsWith("46003") : false;
		return result;
	}

	/// <summary>
	/// 获取大赛排行榜数据
	/// </summary>
	/// <returns></returns>
	public virtual G2C_TopList GetRankingList()
	{
		return mResult != null ? mResult.list : null;
	}

	/// <summary>
	/// 获取领奇车用户列表
	/// </summary>
	/// <returns></returns>
	public virtual G2C_WinnerList GetWinnerList()
	{
		return mWinnerList;
	}

	public virtual void BeginMatch()
	{
		// The mode is switched first, so an unknown map returns early with the Rank mode already
		// set but without counting a challenge.
		Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode(EGameCtrlMode.Rank);

		LevelData levelData = Singleton<LevelDataManager>.Instance().GetData((int)GetMapId());
		if (levelData == null) return;

		RankGameData data = new RankGameData();
		GameCtrlData ctrlData = new GameCtrlData();

		// Laps come from the cached rank info, or 1 when none has been received.
		data.mTotalLap = (int)GetLaps();
		data.mUseHinder = true;

		data.mCCD = new CareerChildData();
		data.mCCD.mDirectorId = (uint)EnumDirectorIdType.RANK;

		ctrlData.SetObject("Rank", data);

		bool hasBeginMatch = Singleton<GameCtrlManager>.Instance().BeginNewMatch(levelData, ctrlData);
		// A refused match is only logged; the challenge count below still rises.
		if (!hasBeginMatch) Debug.Log("Cant start Match-" + levelData.GetLevelID());

		this.UpdateChanllengeTime();
	}

	public virtual uint GetRaceTime()
	{
		// Returns the value stored by the last GetRaceTimeScore call, in hundredths of a second,
		// or 0 before any call.
		return mRaceTime;
	}

	uint mRaceTime;
	//time /s 
	public virtual int GetRaceTimeScore(float time)
	{
		// Seconds become hundredths: 45.5 s is stored as 4550.
		mRaceTime = (uint)(time*100);
		// Example: a maximum of 6000 and a time of 4550 give (6000 - 4550) / 100 = 14.5, cut to
		// 14, for 14000 points; any time at or above the maximum scores 0.
		int timeScore = (int)((this.GetMaxRaceTime() - mRaceTime)/100);
		return timeScore > 0 ? timeScore * 1000 : 0;
	}

	uint  mCurScore = 0;

	public virtual uint GetCurScore()
	{
		return mCurScore;
	}

	public virtual void SetCurScore(uint score)
	{
		mCurScore = score;
	}

	public virtual void UploadScore()
	{
		if (mUserUnit == null)
		{
			mRecorder = null;
			return;
		}

		// An unchanged best score is not sent; the recorder is dropped and a toast is shown
		// instead.
		if (mUserUnit.mBestScore == mCurScore)
		{
			mRecorder = null;
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1048));
			return;
		}

		ConnectToDo conn = new ConnectToDo();
		conn.mToDo = UploadData;
		LoginManager.Instance().ConnectServer(conn);
	}

	public virtual void UploadSuccess()
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();

		// Only after the server confirms does the current score become the best, after which the
		// top list is refetched quietly and listeners get result 1.
		UpdateBestScore(mCurScore);
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1049));
		this.RequestRankingListNow(false);
		ReceiveUploadScore(1);
	}

	public virtual void UploadFail()
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();

		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1050));

		// Listeners get 0 for a failed upload and 1 for a success, through ReceiveUploadScore.
		ReceiveUploadScore(0);
	}

	private void UploadData()
	{
		if (G.GameClient_GS != null && mUserUnit != null)
		{
			C2G_UploadScore upload = new C2G_UploadScore();
			// Order matters: the payload is filled before Encode runs with the key set, and only
			// the encoded message is sent.
			upload.SetData(mUserUnit.mCharName, mUserUnit.mMobileNum, mCurScore);
			upload.Encode(IEMKeysManager.Instance().GetKeys(23692));
			G.GameClient_GS.SendData(5002, upload);
		}
	}

	//奇车领取大赛奖励
	public virtual void BeginRequestGetAward()
	{
		ConnectToDo conn = new ConnectToDo();
		conn.mToDo = NetRequestGetAward_Succeed;
		conn.mFailToDo = NetRequestGetAward_Fail;
		LoginManager.Instance().ConnectServer(conn);
	}

	private void NetRequestGetAward_Succeed()
	{
		if (G.GameClient_GS != null)
			G.GameClient_GS.SendData(5024, new C2G_GetRankAward());
	}

	private void NetRequestGetAward_Fail()
	{
		CallSysDialog signal = new CallSysDialog();
		signal.mTitle   = GameMessageManager.Instance().GetString(1300);
		signal.mText    = GameMessageManager.Instance().GetString(1219);
		signal.mOKText  = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(signal);
	}

	public virtual void Process_ReceiveRankAward(G2C_GetRankAward serverMsg, uint msgCode)
	{
		// A null message returns before the loading dialog and the client are closed.
		if (serverMsg == null)
			return;

		Singleton<NetworkManager>.Instance().EndClient();
		SystemCaller.Instance().CancelLoadingDialog();

		// Code 1 is a successful claim; 1020 is already claimed, and 1019 or any other code a
		// failed claim.
		switch (msgCode)
		{
			case 1:
				{
					//奇车领取大赛奖励修改
					if (this.HandleRankAward(serverMsg))
					{
						Debug.Log("HandleRankAward true");
						// Marks the cached info as claimed before refreshing the stations page, so
						// that page sees the new state; without cached info only the dialog
						// appears.
						if (!ReferenceEquals(mRankInfo, null))
						{
							//挪用之前 置isGetAward为true
							mRankInfo.SetGetAward(true);
							UipStations pClass = Singleton<UiManager>.Instance().GetUiPage(typeof(UipStations)) as UipStations;
							//更新界面
							if (pClass)
								pClass.FlushGetAward();
						}
					}
					else
						Debug.Log("HandleRankAward false");
					//领取成功
					this.GetAwardResultPop(GameMessageManager.Instance().GetString(1300),
					this.GenRewardString(serverMsg), GameMessageManager.Instance().GetString(1020));
				}
				break;
			case 1019:
				{
					//领取奖励失败
					this.GetAwardResultPop(GameMessageManager.Instance().GetString(1300),
						GameMessageManager.Instance().GetString(1302), GameMessageManager.Instance().GetString(1020));
				}
				break;
			case 1020:
				{
					// 已经领过奖励
					this.GetAwardResultPop(GameMessageManager.Instance().GetString(1300),
						GameMessageManager.Instance().GetString(1301), GameMessageManager.Instance().GetString(1020));
				}
				break;
			default:
				{
					// 领取奖励失败
					this.GetAwardResultPop(GameMessageManager.Instance().GetString(1300),
						GameMessageManager.Instance().GetString(1302), GameMessageManager.Instance().GetString(1020));
				}
				break;
		}
	}

	private bool HandleRankAward(G2C_GetRankAward serverMsg)
	{
		bool flag = true;
		// Coin and diamond amounts are cast to int and only added when positive.
		if ((int)serverMsg.unAwardCoin > 0)
			WalletManager.Instance().MoneyAddition((int)serverMsg.unAwardCoin);
		if ((int)serverMsg.unAwardDiamond > 0)
			WalletManager.Instance().GemAddition((int)serverMsg.unAwardDiamond);
		var temp = serverMsg.caItemID.Length;
		for (int i = 0; i < temp; i++)
		{
			// A zero id marks an empty slot; caItemCnt is read at the same index, so the two
			// arrays are paired by position.
			if (serverMsg.caItemID[i] == 0)
				continue;
			ExChangeCfg tempCfg = ActiveExChangeManager.Instance().LookupByOuterId(System.Convert.ToInt32(serverMsg.caItemID[i]));
			if (tempCfg != null)
			{
				// Type 1 awards props with inner ids 1 to 4 at the paired count; other inner ids
				// are ignored.
				if (tempCfg.mItemType == 1)//道具id，道具类型:1：速度加油器2：子弹3：导弹4：金勺子（炸弹）,5.自动收集晶体, 6.双倍奖励
				{
					switch (tempCfg.mInnerId)
					{
						case 1:
							PlayerInfoManager.Instance().PropAddition(1, Convert.ToInt32(serverMsg.caItemCnt[i]));
							break;
						case 2:
							PlayerInfoManager.Instance().PropAddition(2, Convert.ToInt32(serverMsg.caItemCnt[i]));
							break;
						case 3:
							PlayerInfoManager.Instance().PropAddition(3, Convert.ToInt32(serverMsg.caItemCnt[i]));
							break;
						case 4:
							PlayerInfoManager.Instance().PropAddition(4, Convert.ToInt32(serverMsg.caItemCnt[i]));
							break;
						default:
							break;
					}
				}
				else if (tempCfg.mItemType == 2)
				{
					//车 id
					if (!GarageManager.Instance().IsBuyCar(tempCfg.mInnerId))
						GarageManager.Instance().AddBuyCar(tempCfg.mInnerId);

				}
				else if (tempCfg.mItemType == 3)
				{
					//角色 id	解锁人物
					if (!CharacterManager.Instance().IsOwnedCharacter(tempCfg.mInnerId))
						CharacterManager.Instance().UnlockCharacter(tempCfg.mInnerId);
				}
				else if (tempCfg.mItemType == 5)
				{
					//宠物 id
					if (!PetManager.Instance().IsOwnedPet((UInt32)tempCfg.mInnerId))
						PetManager.Instance().UnlockPet((UInt32)tempCfg.mInnerId);
				}
				else if (tempCfg.mItemType == 6)
				{
					//碎片
					FragmentManager.Instance().AddFragmentCnt(Convert.ToInt32(serverMsg.caItemCnt[i]));
					// Fragments are saved right after the add, unlike the other rewards, which are
					// only passed to their managers.
					FragmentManager.Instance().SaveFragmentCnt();
				}
			}
		}

		return flag;
	}

	private string GenRewardString(G2C_GetRankAward serverMsg)
	{
		// Text starts with the gift name in brackets, then coins and diamonds when positive, e.g.
		// 500 coins adds "500" with its unit word and two spaces.
		String gift = GameMessageManager.Instance().GetString(1303) + "【" + serverMsg.GetGiftName() + "】\n" + GameMessageManager.Instance().GetString(1227);
		if ((int)serverMsg.unAwardCoin > 0)
			gift = gift + serverMsg.unAwardCoin + GameMessageManager.Instance().GetString(1184) + "  ";
		if ((int)serverMsg.unAwardDiamond > 0)
			gift = gift + serverMsg.unAwardDiamond + GameMessageManager.Instance().GetString(1185) + "\n";
		var temp = serverMsg.caItemID.Length;
		for (int i = 0; i < temp; i++)
		{

			if (serverMsg.caItemID[i] != 0)
			{
				ExChangeCfg tempCfg = ActiveExChangeManager.Instance().LookupByOuterId(System.Convert.ToInt32(serverMsg.caItemID[i]));
				if (tempCfg != null)
				{
					// Each known item adds "name Xcount," such as "A X2,B X1,", and the trailing
					// comma is trimmed below to give "A X2,B X1".
					gift = gift + tempCfg.mitemName + " X" + serverMsg.caItemCnt[i].ToString();
					if (i < temp)
						gift = gift + ",";
				}
			}
		}
		if (gift.EndsWith(","))
			gift = gift.Remove(gift.Length - 1);
		return gift;
	}

	/// <summary>
	/// 领取奖励结果弹框
	/// </summary>
	/// <param name="title">标题</param>
	/// <param name="text">内容</param>
	/// <param name="okText"></param>
	private void GetAwardResultPop(string title, string text, string okText)
	{
		CallSysDialog signal = new CallSysDialog();
		signal.mTitle = title;
		signal.mText = text;
		signal.mOKText = okText;
		SystemCaller.Instance().CreateWarningDialog(signal);
	}

	//////////////////////////////////////////////////////////////////////////
	//IRanker

	public virtual void RegisterNotify(IRanker notify)
	{
		// Duplicates are ignored, so a listener gets each notification only once.
		if (!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}

	public virtual void UnRegisterNotify(IRanker notify)
	{
		//If Ranker are notifing, add to Pending Remove List, remove when notify ended
		if (!mLockNotify)
		{
			// Removing in the middle of a loop would shift later entries down an index and skip
			// one, which is why removal waits while notifying.
			if (mNotifyList.Contains(notify))
				mNotifyList.Remove(notify);
		}
		else
		{
			if (!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}
	}

	public virtual void LoadIMSICode()
	{
		// Asks the platform for the SIM subscriber id only while no IMSI is known.
		if (String.IsNullOrEmpty(mIMSICode))
			SystemCaller.Instance().GetSimCardSubscriberId();
	}

	private void NotifyGetCode()
	{
		BeginNotify();
		for (int i = 0; i < mNotifyList.Count; ++i)
			mNotifyList[i].GetIMSI(mIMSICode);
		EndNotify();
	}

	private void BeginNotify()
	{
		mLockNotify = true;
	}

	private void EndNotify()
	{
		// Unlocks before purging, so removals requested by the callbacks take effect now and later
		// unregisters happen at once.
		mLockNotify = false;

		//If Pending Remove List contains item, then remove the item
		if (mPendingDelList.Count > 0)
		{
			for (int i = 0; i < mPendingDelList.Count; ++i)
				if (mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);

			mPendingDelList.Clear();
		}
	}
}
