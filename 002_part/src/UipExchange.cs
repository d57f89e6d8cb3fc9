/// <summary>
/// The gold exchange dialog: the text tells the gold needed and the OK button shows the gem price
/// (the dialog's mOKText). OK or Cancel closes it, then runs that callback with the dialog's mObject.
/// </summary>
[System.Serializable]
public class UipExchange : UiPage
{
	public UiLabel mTitle;

	public UiLabel mText;

	public UiLabelButton mOKBtn;

	public UiButton mCancelBtn;

	private CallSysDialog mCallSysDialog;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
	}

	public void SetupDialog(CallSysDialog dialog)
	{
		mCallSysDialog = dialog;
		mTitle.SetText(dialog.mTitle);
		mText.SetText(dialog.mText);
		mOKBtn.SetText(dialog.mOKText);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0 || mCallSysDialog == null)
			return;

		CallSysDialog dialog = mCallSysDialog;
		if (button == mOKBtn)
		{
			mCallSysDialog = null;
			Hide();
			if (dialog.mOKCallBack != null)
				dialog.mOKCallBack(dialog.mObject);
		}
		else if (button == mCancelBtn)
		{
			mCallSysDialog = null;
			Hide();
			if (dialog.mCancelCallBack != null)
				dialog.mCancelCallBack(dialog.mObject);
		}
	}
}
