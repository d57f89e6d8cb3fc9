// A task in the player's bag: progress and state of one task of the task table.
public class Task
{
    public uint mID;
    public uint mTotalCnt;
    /// <summary>
    /// This can pass mTotalCnt, because the last increment is added whole.
    /// </summary>
    public uint mFinishCnt;
    public ETaskState mState;
    public ETaskDataType mType;
}
