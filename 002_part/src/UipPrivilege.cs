/// <summary>
/// The privilege dialog: a title, a text, the extra text (what the player's privileges are now) and
/// an OK button that closes it and runs the dialog's OK callback, if any.
/// </summary>
[System.Serializable]
public class UipPrivilege : UiPage
{
	public UiLabel mTitle;

	public UiLabel mText;

	public UiLabel mExText;

	public UiLabelButton mOKBtn;

	private CallSysDialog mCallSysDialog;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mExText);
		AddControl(mOKBtn);
	}

	public void SetupDialog(CallSysDialog dialog)
	{
		mCallSysDialog = dialog;
		mTitle.SetText(dialog.mTitle);
		mText.SetText(dialog.mText);
		mExText.SetText(dialog.mExText);
		mOKBtn.SetText(dialog.mOKText);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0 || button != mOKBtn || mCallSysDialog == null)
			return;

		CallSysDialog dialog = mCallSysDialog;
		mCallSysDialog = null;
		Hide();
		if (dialog.mOKCallBack != null)
			dialog.mOKCallBack(dialog.mObject);
	}
}
