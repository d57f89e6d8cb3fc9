/// <summary>
/// A dialog page that shows a CallSysDialog: a title, a text and an OK button. A button closes the
/// dialog and then runs its callback with the dialog's mObject, so a callback may open the next dialog.
/// </summary>
[System.Serializable]
public abstract class UipDialogPage : UiPage
{
	public UiLabel mTitle;

	public UiLabel mText;

	public UiLabelButton mOKBtn;

	protected CallSysDialog mCallSysDialog;

	// Keeps the dialog and shows its title, text and OK text.
	protected void SetTexts(CallSysDialog dialog)
	{
		mCallSysDialog = dialog;
		mTitle.SetText(dialog.mTitle);
		mText.SetText(dialog.mText);
		mOKBtn.SetText(dialog.mOKText);
	}

	// Closes the dialog, then runs its OK (ok) or Cancel callback, if any.
	protected void Close(bool ok)
	{
		CallSysDialog dialog = mCallSysDialog;
		// Cleared before Hide and the callback, so a dialog the callback sets up on this page is
		// kept, and the pages' null checks drop later clicks.
		mCallSysDialog = null;
		Hide();
		if (ok && dialog.mOKCallBack != null)
			dialog.mOKCallBack(dialog.mObject);
		else if (!ok && dialog.mCancelCallBack != null)
			dialog.mCancelCallBack(dialog.mObject);
	}
}
