/// <summary>
/// The month card item of the gem shop: its button, and the days the running card has left.
/// </summary>
[System.Serializable]
public class UiBuyMouthCard : UiControl
{
	public UiBox mBg;

	public UiButton mClickBtn;

	public UiLabel mDaysLbl;

	public override void CreateChild()
	{
		// Children draw in this order, so the label and then the button lie over the background.
		AddChild(mBg);
		AddChild(mDaysLbl);
		AddChild(mClickBtn);
	}

	public override void Init()
	{
		RefreshUI();
	}

	/// <summary>
	/// While a card runs, its days left show and the button is off; otherwise the button is on.
	/// </summary>
	public void RefreshUI()
	{
		int days = Singleton<MonthCardManager>.Instance().GetLeftDays();
		// Zero days means no card is running, and only then can it be bought.
		mClickBtn.Enable(days == 0);
		mDaysLbl.SetText(days > 0 ? days.ToString() : string.Empty);
	}
}
