using UnityEngine;

/// <summary>
/// A control that draws its text in a style (font, colour, alignment): base of UiLabel, UiNumber
/// and UiTimeCount.
/// </summary>
[System.Serializable]
public abstract class UiStyledText : UiControl
{
	public NewStyle mStyle;

	protected UiStyledText() : base()
	{
		mStyle = new NewStyle();
	}

	protected UiStyledText(UiStyledText other) : base(other)
	{
		// The copy always gets a style object of its own, never the other control's object.
		mStyle = other != null && other.mStyle != null ? new NewStyle(other.mStyle) : new NewStyle();
	}

	// Draws text in the style over the control's rect, on a repaint.
	protected void DrawText(UiRenderState renderState, string text)
	{
		// Only a repaint draws; other GUI events draw nothing here.
		if (renderState.GetCurEvent() == EventType.Repaint)
			UIDraw.DrawText(GetRect(), text, mStyle._UIFont, mStyle._TextStyle, mStyle._TextAlign, mStyle.IsUseEdge());
	}
}
