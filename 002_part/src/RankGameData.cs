public class RankGameData
{
    public int mTotalLap;
    public bool mUseHinder;
    public CareerChildData mCCD;
}
