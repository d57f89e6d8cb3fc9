/// <summary>
/// The page kind of the home page: the hooks UipHome overrides (its own show/refresh calls and the
/// managers' notifications); each does nothing here.
/// </summary>
public class UiPageIReadyGo : UiPage
{
    public virtual void OnChangeCarCount(int curValue) { }
    public virtual void OnReceiveCheat() { }
    public virtual void HideExchange() { }
    public virtual void ShowExchange() { }
    public virtual void HideRank() { }
    public virtual void ShowRank() { }
    /// <summary>
    /// Both queries answer false in this base, so a page that does not override them reports the
    /// pet and stations buttons as inactive.
    /// </summary>
    public virtual bool IsPetBtnActive() { return false; }
    public virtual bool IsStationsBtnActive() { return false; }
    public virtual void ShowUnLockPetToast() { }
    public virtual void ShowUnLockStationsToast() { }
    public virtual void UpdateLockPetUi() { }
    public virtual void UpdateLockStationsUi() { }
    public virtual void ReFlashGiftList() { }
    public virtual void ReFlashChest() { }
    public virtual void ReFlashRaidTip() { }
    public virtual void OnChangeProperty(int propType, int count) { }
    /// <summary>
    /// The two ShowGarage overloads are separate virtual methods: overriding one leaves the other
    /// doing nothing, so a subclass that wants both calls handled must override both.
    /// </summary>
    public virtual void ShowGarage() { }
    public virtual void ShowGarage(string msg) { }
    public virtual void ShowRaid() { }
    public virtual void ShowCharacter() { }
    public virtual void ShowPetShop() { }
    public virtual void ShowStations() { }
    public virtual void ShowFreeMode() { }
    /// <summary>
    /// An override must match these parameter types exactly (int values here, uint ids for tasks
    /// and achievements), or it will not override the hook.
    /// </summary>
    public virtual void OnChangeWallet(int curValue) { }
    public virtual void OnChangeGem(int curValue) { }
    public virtual void OnExchangeGoldSuccess(int curValue) { }
    public virtual void OnExchangeGoldFail() { }
    public virtual void OnAchieveFinished(uint id) { }
    public virtual void OnAchieveAccepted(uint id) { }
    public virtual void OnTaskFinished(uint id) { }
    public virtual void OnTaskAccepted(uint id) { }
    public virtual void OnTaskOverDue() { }
    public virtual void OnTutorialAction(int step) { }
    public virtual void CheckAutoShowUI() { }
    public virtual void OnPageHidden() { }
    public virtual void OnPageShowed() { }
    public virtual void OnRefreshChest() { }
    public virtual void OnUploadPhoneNum() { }
    public virtual void OnGiveUpUploadPhoneNum() { }
    /// <summary>
    /// OnActivityAccepted passes the ActivityUnit itself, OnActivityRefreshed only a count
    /// (waitAcptCnt); nothing here looks at either.
    /// </summary>
    public virtual void OnActivityAccepted(ActivityUnit unit) { }
    public virtual void OnActivityRefreshed(uint waitAcptCnt) { }
}
