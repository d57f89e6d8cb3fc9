/// <summary>
/// The game's own system dialog: a title, a text and an OK button, with a Cancel button as well for
/// kind 0 (CreateSysDialog); kind 1 (alert / warning) shows OK only. A button closes the dialog and
/// then runs its callback with the dialog's mObject, so a callback may open the next dialog.
/// </summary>
[System.Serializable]
public class UipSystemDialog : UipDialogPage
{
	public UiLabelButton mCancelBtn;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
	}

	public void SetupDialog(CallSysDialog dialog, int type)
	{
		SetTexts(dialog);
		// Set for every kind, even when the button is then hidden.
		mCancelBtn.SetText(dialog.mCancelText);

		// Any type but 0 hides Cancel, so only the OK callback can run.
		if (type == 0)
			mCancelBtn.Show();
		else
			mCancelBtn.Hide();

		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;

		if (button == mOKBtn)
			Close(true);
		else if (button == mCancelBtn)
			Close(false);
	}
}
