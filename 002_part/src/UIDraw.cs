using UnityEngine;

/// <summary>
/// Text drawing and measuring for the controls. A character is measured as half the font size
/// wide (a full font size for a wide, non-ASCII character) and a line as the font size high;
/// an outline adds its size on each side.
/// </summary>
public class UIDraw
{
	private const int DEFAULT_FONT_SIZE = 20;

	/// <summary>
	/// Hands the text to the engine's GUI.Label.
	/// </summary>
	public static void DrawText(Rect rect, string text, UIFont font, UITextStyle style, UITextAlign align, bool flag)
	{
		// Font, style, align and flag are not applied here; the current GUI skin decides them.
		GUI.Label(rect, text);
	}

	public static Vector2 CalcTextSize(string text, UIFont font, UITextStyle style, bool flag)
	{
		if (string.IsNullOrEmpty(text))
			return Vector2.zero;
		// A missing font, or a size of 0 or below, falls back to 20.
		int size = font != null && font.GetFontSize() > 0 ? font.GetFontSize() : DEFAULT_FONT_SIZE;
		float width = 0f;
		float lineWidth = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '\n')
			{
				lines++;
				lineWidth = 0f;
				continue;
			}
			// At size 20, "ab", a line break and one wide character measure 20 wide and 40 high.
			lineWidth += c < 0x80 ? size / 2f : size;
			width = Mathf.Max(width, lineWidth);
		}
		Vector2 ret = new Vector2(width, size * lines);
		// The outline counts only when flag is set; with size 1, 20x40 becomes 22x42.
		if (flag && style != null && style._Edge != null)
		{
			ret.x += style._Edge.mEdgeSize * 2;
			ret.y += style._Edge.mEdgeSize * 2;
		}
		return ret;
	}
}
