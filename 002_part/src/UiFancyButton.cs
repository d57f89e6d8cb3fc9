using UnityEngine;

/// <summary>
/// A button with a fancy (tagged) text label (mContext, placed inside the button) drawn over it.
/// </summary>
[System.Serializable]
public class UiFancyButton : UiButton
{
	public UiFancyLabel mContext;

	public UiFancyButton() : base()
	{
		mContext = new UiFancyLabel();
	}

	public UiFancyButton(UiFancyButton other) : base(other)
	{
		// The label is copied, never shared with the other button.
		mContext = new UiFancyLabel(other.mContext);
	}

	protected override void Draw(UiRenderState renderState)
	{
		base.Draw(renderState);
		// The label's rect is relative to the button's rect. The label is not a child, so it is
		// drawn by hand.
		GUI.BeginGroup(GetRect());
		mContext.Render(renderState);
		GUI.EndGroup();
	}
}
