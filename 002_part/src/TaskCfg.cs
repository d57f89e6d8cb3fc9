// One row of the task table.
public class TaskCfg
{
    public uint mID;
    /// <summary>
    /// ResetBag casts this to ETaskDataType and mState to ETaskState.
    /// </summary>
    public uint mType;
    public int mSubType;
    public uint mState;
    public string mName;
    public string mContent;
    public uint mStarCnt;
    public uint mTotalCnt;
    public uint mDiamondReward;
    public uint mGoldReward;
    /// <summary>
    /// 0 ends the chain, because configs with id 0 are skipped and no task has it.
    /// </summary>
    public uint mNextTaskID;

    public TaskCfg()
    {
        mName = string.Empty;
        mContent = string.Empty;
    }
}
