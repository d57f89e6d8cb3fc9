public class ChestRewardData
{
    public int mRewardId;
    public float mMinAngle;
    public float mMaxAngle;
    public ERewardType mRewardType;
    public int mRewardValue;
    public float mRewardRatio;
    public string mRewardTex;
    public int mRewardExgId;
}
