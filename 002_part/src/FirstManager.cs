/*
 * Runs setup steps on first entry after login: the constructor requests a signature through
 * SystemCaller, and FirstLoadToDo fetches goods through CheatManager and then loads the IMSI code.
 * Check-in rewards and a date-based shutdown check are separate members.
 */
using UnityEngine;
using System;

/// <summary>
/// 登录后第一次从登录界面进山登录房间时处理一些先要在登录后加载的数据内容
/// </summary>
[Serializable]
public class FirstManager
{
	[NonSerialized]
	private static FirstManager mInstance = null;
	
	private readonly string CONFIG_PATH = "config/GameParamConfig.csv";
	
	//代表在游戏截断日期
	[Serializable]
	private class DeadLine
	{
		public int mYear;
		public int mMonth;
		public int mDay;
	}
	private DeadLine mDeadLine;
	
	public FirstManager()
	{
		LoadConfig();
	}
			
	public static FirstManager Instance()
	{
		if(mInstance == null)
			mInstance = new FirstManager();
		return mInstance;
	}
	//登录到登录房间且获取认证信息和客户端版本为最新之后，在转到游戏中心界面之前执行的函数
	public virtual void FirstLoadToDo()
	{
		// Goods are requested before the IMSI load starts.
		ConnectToServer();
		GetIMSI();
	}
	
	private void LoadConfig()
	{
		SystemCaller.Instance().GetSignature();
	}

	private void GetIMSI()
	{
		PlayerRankerManager.Instance().LoadIMSICode();
	}
	//每次运行游戏时都做一次checkIn检查奖励
	public virtual void GetRecheckInReward()
	{
		Singleton<CheckInManager>.Instance().UpdateEnterTime();
		Singleton<CheckInManager>.Instance().CheckEnterReward();
	}
	
	//版本过期检查
	private void CheckVersion()
	{
		// Shuts down when TimeHelper.CompareNowToTime returns true for the stored date, and also
		// shuts down when no deadline is stored.
		if (mDeadLine != null) {
			if (TimeHelper.CompareNowToTime(mDeadLine.mYear,mDeadLine.mMonth,mDeadLine.mDay))LoginManager.Instance().ShutDown();
		} else {
			LoginManager.Instance().ShutDown();
		}
	}
	
	public virtual void ConnectToServer()
	{		
		CheatManager.Instance().GetGoods();
	}
	
	
}
