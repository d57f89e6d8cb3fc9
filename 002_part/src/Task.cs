public class Task
{
    public uint mID;
    public uint mTotalCnt;
    public uint mFinishCnt;
    public ETaskState mState;
    public ETaskDataType mType;
}
