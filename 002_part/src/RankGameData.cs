/// <summary>
/// The match data of a ranked race (GameCtrlData "Rank"): its laps, whether obstacles are on, and
/// its career child data naming the race director.
/// </summary>
public class RankGameData
{
    public int mTotalLap;
    public bool mUseHinder;
    /// <summary>
    /// This reference is shared, not copied, and stays null until it is set.
    /// </summary>
    public CareerChildData mCCD;
}
