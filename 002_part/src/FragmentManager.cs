/*
 * Tracks a persisted fragment count and the set of cars that fragments can buy. The cost of each
 * car comes from its craft-data price. Initialize loads the table and the saved count. Every
 * change goes through SetCurFragmentCnt, which saves the count and notifies the IFragment
 * listeners under the same deferred-removal lock used by the chest manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class FragmentManager
{
    [NonSerialized]
    private static FragmentManager mInstance = null;

    private readonly string FragmentCfg = "config/FragmentCfg/FragmentCfg";
    
    // 通知列表
    private List<IFragment> mNotifyList = new List<IFragment> ();
    // 待删除通知列表
    private List<IFragment> mPendingDelList = new List<IFragment> ();
    // 锁定通知列表（当进行通知时，不进行修改）
    private bool mLockNotify = false;  
    
	protected Dictionary<uint, FragmentCfg> mFragmentCfgDic = new Dictionary<uint, FragmentCfg>();
	
	// 当前碎片数量
   private uint mCurFragmentCnt;

    // 构造函数
    public FragmentManager()
    {
    }

    // 获取实例
    public static FragmentManager Instance()
    {
        if (mInstance == null) mInstance = new FragmentManager();
        return mInstance;
    }
	
    // 初始化
    public virtual void Initialize()
    {
        LoadFragmentCfg();
        // The count is restored after the table is loaded; an unsaved value reads as whatever
        // PlayerSettingsManager returns by default.
        mCurFragmentCnt = PlayerSettingsManager.Instance().GetUInt(FRAGMENT_CUR_CNT);
    }

    // 注册通知
    public virtual void RegisterNotify(IFragment notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    // 反注册通知
    public virtual void UnRegisterNotify(IFragment notify)
    {
        // During a notify loop, removal is deferred to EndNotify so the index-based loop does not
        // skip a listener.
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
	
	// 碎片------------------S 碎片-------------------------
	
    [NonSerialized]
    private const string FRAGMENT_CUR_CNT = "FragmentCurCnt";
	
	public virtual uint GetCurFragmentCnt()
	{
		return mCurFragmentCnt;
	}
	
	public virtual void SaveFragmentCnt()
	{
		PlayerSettingsManager.Instance().SetUInt(FRAGMENT_CUR_CNT, mCurFragmentCnt);
	}
	
	public virtual void SetCurFragmentCnt(uint cnt)
	{
		// The value is saved before listeners are told, so listeners reading it back see the
		// persisted value.
		mCurFragmentCnt = cnt;
		SaveFragmentCnt();
		
        // 通知开始
        BeginNotify();
        // 遍历通知
        for (int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnChangeFragment((int)mCurFragmentCnt);
        // 通知结束
        EndNotify();
	}
	
	public virtual void AddFragmentCnt(int cnt)
	{	
		// Going below zero is logged and changes nothing.
		if(cnt < 0 && (-cnt) > (int)mCurFragmentCnt)
		{
			Debug.LogError("AddFragmentCnt error!~");
			return;
		}
		// Example: with a count of 5, adding -3 gives 2, while adding -7 is rejected by the check
		// above.
		SetCurFragmentCnt((uint)((int)mCurFragmentCnt + cnt));
	}
	
	public virtual int GetTotalFragmentCarID()
	{
		return 12008;
	}
	
	// 尝试用碎片兑换一辆车
	public virtual bool DoExchangeCar(uint carID)
	{		
       // A car that is not in the fragment table cannot be exchanged.
       if (!Instance().IsFragmentCar(carID)) return false;

			uint limit = Instance().GetCurFragmentCnt();
			uint costCnt = Instance().GetCarFragmentCnt(carID);
            // Fragments are deducted before the car is added. If AddBuyCar returns false, the old
            // count is restored, so listeners are notified twice: once for the deduction and once
            // for the restore.
            if (limit >= costCnt)
            {
                Instance().SetCurFragmentCnt(limit - costCnt);
                if (GarageManager.Instance().AddBuyCar((int)carID))
                {
                    return true;
                }
                else
                {
                    Instance().SetCurFragmentCnt(limit);
                }
            }
		return false;
	}
	//是否是碎片车
	public virtual bool IsFragmentCar(uint carID)
	{
		// A car counts as a fragment car only if the loaded table has its id.
		return mFragmentCfgDic.ContainsKey(carID);	
	}
		
	public virtual uint GetCarFragmentCnt(uint carID)
	{
		if(IsFragmentCar(carID))
		{
			return mFragmentCfgDic[carID].mFragmentCnt;
		}
		else
		{
			Debug.LogError("GetCarFragmentCnt Error!~This Car is not Fragment Car!");
			// Returns 0 for a car that is not a fragment car, after logging.
			return 0;
		}
	}
	
	private void LoadFragmentCfg()
	{
		// Clears the table first so that reloading does not add to the old entries.
		mFragmentCfgDic.Clear();
        // 装载本地碎片存储配置
        ConfigXml configXml = new ConfigXml(FragmentCfg);
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("FragmentCfg")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            // 车辆编号
            FragmentCfg tempFragmentCfg= new FragmentCfg();
	      // A missing CarID attribute gives id 0.
	      tempFragmentCfg.mCarID = configXml.GetAttrib_UInt("CarID", 0);
			
			CraftData tempCraftData = Singleton<CraftDataManager>.Instance().GetData((int)tempFragmentCfg.mCarID);
			if(tempCraftData != null)
			{
				// The fragment cost is the car's price from craft data. If that data is missing,
				// the cost stays at its default of 0.
				tempFragmentCfg.mFragmentCnt = (uint)tempCraftData.mCarPrice;
			}
			else
			{
				Debug.LogError( "missing fragment car prize!~"); 
			}
			
			// Dictionary.Add throws if two ELEM entries share a CarID.
			mFragmentCfgDic.Add(tempFragmentCfg.mCarID , tempFragmentCfg);
		}
    }
	
	//碎片------------------E 碎片-------------------------
}
