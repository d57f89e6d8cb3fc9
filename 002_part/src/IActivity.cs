/// <summary>
/// Listener told of an accepted activity and the count still waiting.
/// </summary>
public interface IActivity
{
    void OnActivityAccepted(ActivityUnit unit);
    void OnActivityRefreshed(uint waitAcptCnt);
}
