public class CheckInManager : Singleton<CheckInManager>
{
    public void UpdateEnterTime() { }
    public void CheckEnterReward() { }
    public void CheckLeaveGame() { }
}
