/// <summary>
/// The privilege dialog: a title, a text, the extra text (what the player's privileges are now) and
/// an OK button that closes it and runs the dialog's OK callback, if any.
/// </summary>
[System.Serializable]
public class UipPrivilege : UipDialogPage
{
	public UiLabel mExText;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mExText);
		AddControl(mOKBtn);
	}

	public void SetupDialog(CallSysDialog dialog)
	{
		SetTexts(dialog);
		mExText.SetText(dialog.mExText);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// OK is the only button; the null check drops clicks after Close has run, so the Cancel
		// callback never runs here.
		if (type != 0 || button != mOKBtn || mCallSysDialog == null)
			return;

		Close(true);
	}
}
