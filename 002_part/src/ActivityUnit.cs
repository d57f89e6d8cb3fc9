/// <summary>
/// One activity of the table config/Activity/Activity: done once its deed is done, then waiting
/// until the player accepts its reward.
/// </summary>
public class ActivityUnit
{
    public EActivityType mType;
    public string mName = string.Empty;
    public int mGoldReward;
    public int mGemReward;
    public bool mFinished;
    public bool mAccepted;

    /// <summary>
    /// Waiting means finished but not yet accepted; an unfinished activity never waits.
    /// </summary>
    public bool IsWaitAccept()
    {
        return mFinished && !mAccepted;
    }
}
