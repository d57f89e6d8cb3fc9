using System;
using System.Collections.Generic;

/// <summary>
/// Singleton of the daily tasks: the task table (configs) and the player's tasks (the bag), which
/// move along Lock -> Unlock -> Finish -> Accepted. A task counts the deeds of its type and sub type
/// from when it is unlocked. When the day changes the tasks are overdue: the bag starts again from
/// the table and ITask listeners are told.
/// </summary>
public class TaskManager
{
    private const string CONFIG_PATH = "config/TaskCfg/TaskCfg";
    private const string BAG_DATA_KEY = "Task_Bag";
    private const string DAY_DATA_KEY = "Task_Day";

    private static TaskManager mInstance = null;

    private Dictionary<uint, TaskCfg> mTaskCfgDic;
    private Dictionary<uint, Task> mTaskDic;
    private List<ITask> mNotifyList;
    private int mTaskDay;
    private bool mPopTaskUI;

    public TaskManager()
    {
        mTaskCfgDic = new Dictionary<uint, TaskCfg>();
        mTaskDic = new Dictionary<uint, Task>();
        mNotifyList = new List<ITask>();
    }

    public static TaskManager Instance()
    {
        if (mInstance == null) mInstance = new TaskManager();
        return mInstance;
    }

    // Tasks saved on another day are overdue: the bag starts fresh.
    public void Initialize()
    {
        LoadTaskCfg();
        // The value -1 means no day was saved and never equals today, so a first run builds a
        // fresh bag.
        mTaskDay = PlayerSettingsManager.Instance().GetInt(DAY_DATA_KEY, -1);
        if (mTaskDay == GetToday())
        {
            LoadBag();
        }
        else
        {
            ResetBag();
            SaveBag();
        }
    }

    public void Update(float deltaTime)
    {
        // With no table loaded there is nothing to reset. Otherwise a day change resets the bag
        // once, since ResetBag sets mTaskDay to today.
        if (mTaskCfgDic.Count == 0 || mTaskDay == GetToday()) return;
        ResetBag();
        SaveBag();
        // Tasks finished on the old day no longer call for the page to pop up.
        mPopTaskUI = false;
        // Iterating a copy lets a listener register or unregister while it is being told.
        foreach (ITask notify in mNotifyList.ToArray())
            notify.OnTaskOverDue();
    }

    private static int GetToday()
    {
        // This counts whole local days from a fixed epoch; only equality between days is used, so
        // the epoch itself does not matter.
        return (int)(DateTime.Now.Date - new DateTime(2000, 1, 1)).TotalDays;
    }

    private void LoadTaskCfg()
    {
        mTaskCfgDic.Clear();
        ConfigXml configXml = new ConfigXml(CONFIG_PATH);
        // A missing or malformed table leaves the config empty, so the bag is empty and Update
        // never resets.
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("TaskCfg")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            TaskCfg cfg = new TaskCfg();
            cfg.mID = configXml.GetAttrib_UInt("ID", 0);
            cfg.mType = configXml.GetAttrib_UInt("Type", 0);
            cfg.mSubType = configXml.GetAttrib_Int("SubType", 0);
            cfg.mState = configXml.GetAttrib_UInt("State", 0);
            cfg.mName = configXml.GetAttrib("Name") ?? string.Empty;
            cfg.mContent = configXml.GetAttrib("Content") ?? string.Empty;
            cfg.mStarCnt = configXml.GetAttrib_UInt("StarCnt", 0);
            cfg.mTotalCnt = configXml.GetAttrib_UInt("TotalCnt", 0);
            cfg.mNextTaskID = configXml.GetAttrib_UInt("NextID", 0);
            cfg.mGoldReward = configXml.GetAttrib_UInt("GoldReward", 0);
            cfg.mDiamondReward = configXml.GetAttrib_UInt("DiamondReward", 0);
            // Rows without an ID are skipped, and for a duplicate ID the later row wins.
            if (cfg.mID == 0) continue;
            mTaskCfgDic[cfg.mID] = cfg;
        }
    }

    // One task per config, in the table's start state.
    private void ResetBag()
    {
        // This marks the bag as today's, which Update relies on to reset only once.
        mTaskDay = GetToday();
        mTaskDic.Clear();
        foreach (TaskCfg cfg in mTaskCfgDic.Values)
        {
            Task task = new Task();
            task.mID = cfg.mID;
            task.mType = (ETaskDataType)cfg.mType;
            // The start state comes from the table, so a row can begin locked or unlocked.
            task.mState = (ETaskState)cfg.mState;
            task.mFinishCnt = 0;
            task.mTotalCnt = cfg.mTotalCnt;
            mTaskDic[cfg.mID] = task;
        }
    }

    // Saved entries are "state,finishCnt" by id.
    private void LoadBag()
    {
        // Starting from the table makes newly added tasks exist and drops saved ids that are no
        // longer in it.
        ResetBag();
        Dictionary<string, string> saved = PlayerSettingsManager.Instance().GetDictionary(BAG_DATA_KEY, new Dictionary<string, string>(), false);
        if (saved == null) return;
        foreach (KeyValuePair<string, string> pair in saved)
        {
            uint id;
            Task task;
            // Entries with an unreadable id, or whose task is not in the table, are ignored.
            if (!uint.TryParse(pair.Key, out id) || !mTaskDic.TryGetValue(id, out task)) continue;
            string[] parts = pair.Value.Split(',');
            int state;
            uint finishCnt;
            // A malformed value leaves the task in its table start state with a count of 0.
            if (parts.Length != 2 || !int.TryParse(parts[0], out state) || !uint.TryParse(parts[1], out finishCnt)) continue;
            task.mState = (ETaskState)state;
            task.mFinishCnt = finishCnt;
        }
    }

    private void SaveBag()
    {
        Dictionary<string, string> saved = new Dictionary<string, string>();
        foreach (Task task in mTaskDic.Values)
            saved[task.mID.ToString()] = ((int)task.mState).ToString() + "," + task.mFinishCnt.ToString();
        PlayerSettingsManager.Instance().SetDictionary(BAG_DATA_KEY, saved);
        // The day is saved with the bag, so a load on another day discards the bag.
        PlayerSettingsManager.Instance().SetInt(DAY_DATA_KEY, mTaskDay);
        PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// A deed from TaskDataCollector: unlocked tasks of that type and sub type count it and finish
    /// when they reach their total.
    /// </summary>
    public void OnIncTaskData(ETaskDataType type, int subType, uint inc)
    {
        List<uint> finished = new List<uint>();
        bool counted = false;
        foreach (Task task in mTaskDic.Values)
        {
            TaskCfg cfg = GetTaskCfg(task.mID);
            // Only unlocked tasks count; locked ones wait for their chain, and finished ones stop
            // counting.
            if (task.mType != type || cfg == null || cfg.mSubType != subType || task.mState != ETaskState.State_Unlock) continue;
            counted = true;
            // A count past the total is kept as it is; for example, 4 of 5 plus 3 gives 7.
            task.mFinishCnt += inc;
            if (task.mFinishCnt >= task.mTotalCnt)
            {
                task.mState = ETaskState.State_Finish;
                finished.Add(task.mID);
            }
        }
        // When no task took the deed, nothing is saved and no one is told.
        if (!counted) return;
        // The bag is saved before listeners are told, so what they read is already stored.
        SaveBag();
        foreach (uint id in finished)
            NotifyFinished(id);
    }

    private void NotifyFinished(uint id)
    {
        mPopTaskUI = true;
        foreach (ITask notify in mNotifyList.ToArray())
            notify.OnTaskFinished(id);
    }

    public Dictionary<uint, Task> GetTaskDic()
    {
        return mTaskDic;
    }

    public Task GetTaskFromBag(uint id)
    {
        Task task;
        return mTaskDic.TryGetValue(id, out task) ? task : null;
    }

    public TaskCfg GetTaskCfg(uint id)
    {
        TaskCfg cfg;
        return mTaskCfgDic.TryGetValue(id, out cfg) ? cfg : null;
    }

    /// <summary>
    /// Takes the reward of a finished task, gems when it has a gem reward, else gold. The reward is
    /// doubled once the first purchase is made, as UiTask shows it. The next task of the chain is
    /// unlocked and counts from zero.
    /// </summary>
    public void OnTaskAccepted(uint id)
    {
        Task task = GetTaskFromBag(id);
        TaskCfg cfg = GetTaskCfg(id);
        // Only a finished task pays; a second accept finds it Accepted and returns.
        if (task == null || cfg == null || task.mState != ETaskState.State_Finish) return;

        task.mState = ETaskState.State_Accepted;
        // The rate is 1 while the first purchase is still open and 2 after it, so for example 50
        // gold becomes 100.
        int rate = WalletManager.Instance().CanFristPurchase() ? 1 : 2;
        // Gems win when both rewards are set; gold is paid only when the gem reward is 0.
        if (cfg.mDiamondReward > 0)
            WalletManager.Instance().GemAddition((int)cfg.mDiamondReward * rate);
        else
            WalletManager.Instance().MoneyAddition((int)cfg.mGoldReward * rate);

        // A next id of 0, which is never in the bag, or an unknown id gives null and ends the
        // chain.
        Task next = GetTaskFromBag(cfg.mNextTaskID);
        // Only a locked next task is unlocked; one already running keeps its count.
        if (next != null && next.mState == ETaskState.State_Lock)
        {
            next.mState = ETaskState.State_Unlock;
            next.mFinishCnt = 0;
        }
        SaveBag();

        foreach (ITask notify in mNotifyList.ToArray())
            notify.OnTaskAccepted(id);
    }

    public void RegisterNotify(ITask notify)
    {
        // A duplicate registration is ignored, so each listener is told once.
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public void UnRegisterNotify(ITask notify)
    {
        mNotifyList.Remove(notify);
    }

    /// <summary>
    /// This counts tasks that are finished but whose reward is not yet taken.
    /// </summary>
    public uint GetCanAcceptCnt()
    {
        uint cnt = 0;
        foreach (Task task in mTaskDic.Values)
        {
            if (task.mState == ETaskState.State_Finish) cnt++;
        }
        return cnt;
    }

    // Blocked on the self-test channel.
    public bool IsTaskSysDisable()
    {
        // This is false when no root instance is loaded.
        return HotBloodRacing.IsLoadInstance() && HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.SelfTest;
    }

    // A task finished since the page last popped up by itself.
    public bool CheckIFPopTaskUI()
    {
        return mPopTaskUI && !IsTaskSysDisable();
    }

    public void PopTaskUI()
    {
        // The flag is cleared before showing, so each finish pops the page at most once, even if
        // the page is already visible.
        mPopTaskUI = false;
        UipTask page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTask)) as UipTask;
        if (page != null && !page.IsVisible())
            page.ShowModal();
    }
}
