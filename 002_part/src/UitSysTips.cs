using UnityEngine;

/// <summary>
/// The toast: shows a text for the given seconds, then hides itself.
/// </summary>
[System.Serializable]
public class UitSysTips : UiPage
{
	public UiLabel mText;

	private float mTimeLeft;

	public override void CreateChild()
	{
		AddControl(mText);
	}

	public void SetupTips(string text, EToastType type, float time)
	{
		mText.SetText(text);
		// Bottom puts the text in the lower quarter of the page, any other position in the middle.
		if (type == EToastType.Bottom)
			mText.SetY(GetHeight() * 3 / 4 - mText.GetHeight() / 2);
		else
			mText.SetY(GetHeight() / 2 - mText.GetHeight() / 2);

		mTimeLeft = time;
		Show();
	}

	protected override void Tick(float deltaTime)
	{
		// A hidden toast does not count down.
		if (!IsVisible())
			return;

		mTimeLeft -= deltaTime;
		// Zero or less hides it on the first tick; e.g. 2 seconds at 60 frames a second lasts
		// about 120 ticks.
		if (mTimeLeft <= 0)
			Hide();
	}
}
