using UnityEngine;

/// <summary>
/// A font with its size and style; no font means the UI skin's font.
/// </summary>
[System.Serializable]
public class UIFont
{
	public Font mFont;
	/// <summary>
	/// The default of 20 matches UIDraw's fallback size.
	/// </summary>
	public int mFontSize = 20;
	public FontStyle mFontStyle = FontStyle.Normal;

	public UIFont()
	{
	}

	public UIFont(UIFont other)
	{
		// A null source copies nothing and keeps the defaults of size 20 and Normal style.
		if (other == null)
			return;
		mFont = other.mFont;
		mFontSize = other.mFontSize;
		mFontStyle = other.mFontStyle;
	}

	public Font GetFont()
	{
		return mFont;
	}

	public int GetFontSize()
	{
		return mFontSize;
	}

	public FontStyle GetFontStyle()
	{
		return mFontStyle;
	}
}
