/// <summary>
/// The chest popup: OK goes on to the chest page (ChestManager.ShowChestPage), Cancel closes it.
/// </summary>
[System.Serializable]
public class UipPopChest : UiPage
{
	public UiLabel mTitle;

	public UiLabelButton mOKBtn;

	public UiLabelButton mCancelBtn;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
	}

	public override void Init()
	{
		// Same message as the chest page's open button.
		mTitle.SetText(GameMessageManager.Instance().GetString(1034));
		mOKBtn.SetText(GameMessageManager.Instance().GetString(1020));
		mCancelBtn.SetText(GameMessageManager.Instance().GetString(1006));
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;

		if (button == mOKBtn)
		{
			// Hides the popup first; the chest page then shows as a page of its own.
			Hide();
			ChestManager.Instance().ShowChestPage();
		}
		else if (button == mCancelBtn)
		{
			Hide();
		}
	}
}
