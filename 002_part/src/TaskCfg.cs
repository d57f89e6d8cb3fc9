public class TaskCfg
{
    public string mName;
    public string mContent;
    public uint mStarCnt;
    public uint mDiamondReward;
    public uint mGoldReward;
    public uint mNextTaskID;
}
