/// <summary>
/// The feedback dialog: the player types the text through the device's edit dialog (tapping the
/// text field) and sends it with CustomServiceManager.DoSend; a refused text shows DoSend's reason
/// in the tips and keeps the dialog open, a sent one closes it (the server's answer comes as a
/// dialog of its own).
/// </summary>
[System.Serializable]
public class UipCustomService : UiDialogIReadyGo
{
	public UiBox mBg;

	public UiLabel mTitle;

	public UiLabelButton mContent;

	public UiLabel mTips;

	public UiButton mCancel;

	public UiButton mSendBtn;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mContent);
		AddControl(mTips);
		AddControl(mCancel);
		AddControl(mSendBtn);
	}

	/// <summary>
	/// Opens the dialog with this text in the field.
	/// </summary>
	public override void SetupPage(string str)
	{
		mTitle.SetText(GameMessageManager.Instance().GetString(1250));
		mContent.SetText(str);
		// Clears any refusal left from the last time.
		mTips.SetText(string.Empty);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;

		if (button == mCancel)
		{
			Hide();
		}
		else if (button == mContent)
		{
			CallSysDialog dialog = new CallSysDialog();
			dialog.mTitle = GameMessageManager.Instance().GetString(1250);
			dialog.mText = mContent.mContext.GetText();
			dialog.mEditChangeCallBack = OnSubmitContent;
			// The length limit passed is SEND_MAX_INPUT_LEN.
			SystemCaller.Instance().CreateEditDialog(dialog, CustomServiceManager.SEND_MAX_INPUT_LEN);
		}
		else if (button == mSendBtn)
		{
			string error = CustomServiceManager.Instance().DoSend(mContent.mContext.GetText());
			// An empty or null result means the text was sent; the tips show whatever came back.
			mTips.SetText(error);
			if (string.IsNullOrEmpty(error))
				Hide();
		}
	}

	private bool OnSubmitContent(string str)
	{
		mContent.SetText(str);
		// New text clears the last refusal.
		mTips.SetText(string.Empty);
		return true;
	}
}
