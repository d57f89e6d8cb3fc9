using UnityEngine;

/// <summary>
/// A line of text in a style (font, colour, alignment).
/// </summary>
[System.Serializable]
public class UiLabel : UiControl
{
	public string mText = string.Empty;
	public NewStyle mStyle;

	public UiLabel() : base()
	{
		mStyle = new NewStyle();
	}

	public UiLabel(UiLabel other) : base(other)
	{
		mStyle = other != null && other.mStyle != null ? new NewStyle(other.mStyle) : new NewStyle();
		if (other == null)
			return;
		mText = other.mText;
	}

	public void SetText(string text)
	{
		mText = text != null ? text : string.Empty;
	}

	public string GetText()
	{
		return mText;
	}

	public void SetTextColor(Color color)
	{
		mStyle._TextStyle._Color = color;
	}

	protected override void Draw(UiRenderState renderState)
	{
		if (renderState.GetCurEvent() == EventType.Repaint && !string.IsNullOrEmpty(mText))
			UIDraw.DrawText(GetRect(), mText, mStyle._UIFont, mStyle._TextStyle, mStyle._TextAlign, mStyle.IsUseEdge());
		base.Draw(renderState);
	}
}
