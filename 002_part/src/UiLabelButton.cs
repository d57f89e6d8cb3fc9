using UnityEngine;

/// <summary>
/// A button with a text label (mContext, placed inside the button) drawn over it.
/// </summary>
[System.Serializable]
public class UiLabelButton : UiButton
{
	public UiLabel mContext;

	public UiLabelButton() : base()
	{
		// The label is not added with AddChild, so it gets no Setup.
		mContext = new UiLabel();
	}

	public void SetText(string text)
	{
		mContext.SetText(text);
	}

	protected override void Draw(UiRenderState renderState)
	{
		base.Draw(renderState);
		// The label's rect is relative to the button's rect.
		GUI.BeginGroup(GetRect());
		mContext.Render(renderState);
		GUI.EndGroup();
	}

	public override void OnProcessResume()
	{
		base.OnProcessResume();
		// The label is not a child, so it is forwarded by hand.
		mContext.OnProcessResume();
	}
}
