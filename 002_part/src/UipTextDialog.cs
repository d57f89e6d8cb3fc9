using UnityEngine;

/// <summary>
/// A dialog that shows a title and a text until its close button is pressed.
/// </summary>
[System.Serializable]
public class UipTextDialog : UiPage
{
	public UiLabel mTitle;

	public UiLabel mText;

	public UiButton mCloseBtn;

	public override void CreateChild()
	{
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mCloseBtn);
	}

	public void SetupDialog(CallSysDialog dialog)
	{
		mTitle.SetText(dialog.mTitle);
		mText.SetText(dialog.mText);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// No callback runs on close; any other button is ignored.
		if (type == 0 && button == mCloseBtn)
			Hide();
	}
}
