/*
 * Stores the label's text and draws it with the inherited DrawText, then lets the base draw any
 * children over it.
 */
using UnityEngine;

/// <summary>
/// A line of text in a style (font, colour, alignment).
/// </summary>
[System.Serializable]
public class UiLabel : UiStyledText
{
	public string mText = string.Empty;

	public UiLabel() : base()
	{
	}

	public UiLabel(UiLabel other) : base(other)
	{
		if (other == null)
			return;
		mText = other.mText;
	}

	public void SetText(string text)
	{
		// Null is stored as empty, so GetText never returns null and Draw skips it.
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
		if (!string.IsNullOrEmpty(mText))
			DrawText(renderState, mText);
		base.Draw(renderState);
	}
}
