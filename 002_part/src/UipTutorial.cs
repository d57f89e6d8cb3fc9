using UnityEngine;

/// <summary>
/// The talk of the tutorial: a text and a button to go on. Going on hides the talk and moves the
/// tutorial to the step given with the text.
/// </summary>
[System.Serializable]
public class UipTutorial : UiPage
{
	public UiBox mBg;

	public UiLabel mText;

	public UiButton mNextBtn;

	private int mNextStep;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mText);
		AddControl(mNextBtn);
	}

	/// <summary>
	/// Shows the talk with this text; going on leads to nextStep.
	/// </summary>
	public void SetupPage(string text, int nextStep)
	{
		mText.SetText(text);
		// Kept until the button is pressed; a later SetupPage replaces it.
		mNextStep = nextStep;
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;

		if (button == mNextBtn)
		{
			// Hidden before GoOnTutorial, so the next step can show the talk again through
			// SetupPage.
			Hide();
			TutorialMaskManager.Instance().GoOnTutorial(mNextStep);
		}
	}
}
