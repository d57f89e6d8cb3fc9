using UnityEngine;

/// <summary>
/// A whole number drawn as text in a style.
/// </summary>
[System.Serializable]
public class UiNumber : UiControl
{
	public NewStyle mStyle;

	protected int mCurValue;

	public UiNumber() : base()
	{
		mStyle = new NewStyle();
	}

	public UiNumber(UiNumber other) : base(other)
	{
		mStyle = other != null && other.mStyle != null ? new NewStyle(other.mStyle) : new NewStyle();
		if (other == null)
			return;
		mCurValue = other.mCurValue;
	}

	public void SetCurValue(int value)
	{
		mCurValue = value;
	}

	protected override void Draw(UiRenderState renderState)
	{
		if (renderState.GetCurEvent() == EventType.Repaint)
			UIDraw.DrawText(GetRect(), mCurValue.ToString(), mStyle._UIFont, mStyle._TextStyle, mStyle._TextAlign, mStyle.IsUseEdge());
		base.Draw(renderState);
	}
}
