/// <summary>
/// The gold exchange dialog: the text tells the gold needed and the OK button shows the gem price
/// (the dialog's mOKText). OK or Cancel closes it, then runs that callback with the dialog's mObject.
/// </summary>
[System.Serializable]
public class UipExchange : UipDialogPage
{
	public UiButton mCancelBtn;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
	}

	public void SetupDialog(CallSysDialog dialog)
	{
		SetTexts(dialog);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// Null once Close has run, so a second click is dropped and Close never gets a null
		// dialog.
		if (type != 0 || mCallSysDialog == null)
			return;

		if (button == mOKBtn)
			Close(true);
		else if (button == mCancelBtn)
			Close(false);
	}
}
