/// <summary>
/// The notice page (GamePusherManager): the notice's text, an OK and a close button. Page tag 1
/// is a notice with a link: its OK asks GamePusherManager to open it; tag 0 only closes.
/// </summary>
[System.Serializable]
public class UipPromotePage : UiPage
{
	public UiBox mBg;

	public UiLabel mContent;

	public UiLabelButton mOKBtn;

	public UiButton mCloseBtn;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mContent);
		AddControl(mOKBtn);
		AddControl(mCloseBtn);
	}

	public override void OnShow()
	{
		// Set on every show, not once in Init.
		mOKBtn.SetText(GameMessageManager.Instance().GetString(1020));
	}

	public void SetContent(string content)
	{
		mContent.SetText(content);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;

		if (button == mOKBtn)
		{
			Hide();
			// mPageTag is still read after Hide; only tag 1 opens the link, passing a null
			// argument.
			if (mPageTag == 1)
				GamePusherManager.Instance().OnPushOKClick(null);
		}
		else if (button == mCloseBtn)
		{
			Hide();
		}
	}
}
