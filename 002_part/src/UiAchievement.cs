public class UiAchievement : UiControl
{
    public UiAchievement() { }
    public UiAchievement(UiAchievement other) { }
    public void SetContent(string content) { }
    public void SetStar(uint starCnt) { }
    public void SetAchivState(int finishCnt, int totalCnt) { }
    public void SetReward(ECurrencyType type, uint reward) { }
    public void SetCanAccept(bool canAccept) { }
    public void SetAchivGotFlag(bool got) { }
    public void DoButtonAction(UiControl button) { }
    public EAchvDataType GetAchivDataType() { return default; }
    public bool IsAchivAccepted() { return default; }
}
