using UnityEngine;

/// <summary>
/// The game's own system dialog: a title, a text and an OK button, with a Cancel button as well for
/// kind 0 (CreateSysDialog); kind 1 (alert / warning) shows OK only. A button closes the dialog and
/// then runs its callback with the dialog's mObject, so a callback may open the next dialog.
/// </summary>
[System.Serializable]
public class UipSystemDialog : UiPage
{
	public UiLabel mTitle;

	public UiLabel mText;

	public UiLabelButton mOKBtn;

	public UiLabelButton mCancelBtn;

	private CallSysDialog mCallSysDialog;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
	}

	public void SetupDialog(CallSysDialog dialog, int type)
	{
		mCallSysDialog = dialog;

		mTitle.SetText(dialog.mTitle);
		mText.SetText(dialog.mText);
		mOKBtn.SetText(dialog.mOKText);
		mCancelBtn.SetText(dialog.mCancelText);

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
