using UnityEngine;

/// <summary>
/// A clickable picture: a mouse up over it, while it is visible and enabled on the page that
/// takes the input, calls the page's OnButtonClick(button, 0). The button draws only itself;
/// a kind of button with children draws them itself.
/// </summary>
[System.Serializable]
public class UiButton : UiControl
{
	public Texture2D mTextureNormal;
	public Texture2D mTexturePress;
	public Texture2D mTextureDisable;
	public bool mPressScaleAnim = true;

	/// <summary>
	/// UiManager sets this on a mouse down over the button. It is cleared on release, page hide or
	/// pause.
	/// </summary>
	protected bool mPressed;

	public UiButton() : base()
	{
	}

	public UiButton(UiButton other) : base(other)
	{
		if (other == null)
			return;
		mTextureNormal = other.mTextureNormal;
		mTexturePress = other.mTexturePress;
		mTextureDisable = other.mTextureDisable;
		mPressScaleAnim = other.mPressScaleAnim;
	}

	public void SetTextureDisable(Texture2D tex)
	{
		mTextureDisable = tex;
	}

	public void SetRect(Rect rect)
	{
		mRect = rect;
	}

	internal void SetPressed(bool pressed)
	{
		mPressed = pressed;
	}

	protected override void Draw(UiRenderState renderState)
	{
		// Only Repaint draws, and no children are drawn.
		if (renderState.GetCurEvent() != EventType.Repaint)
			return;
		Texture2D tex = mTextureNormal;
		// A disabled button always shows mTextureDisable. If that is not set, nothing is drawn.
		if (!mEnable)
			tex = mTextureDisable;
		else if (mPressed && mTexturePress)
			tex = mTexturePress;
		if (!tex)
			return;
		// For example, a pressed 100x40 button at (0,0) draws 90x36 at (5,2).
		Rect rect = GetRect();
		// A pressed button shrinks a little about its centre.
		if (mPressed && mPressScaleAnim)
			rect = new Rect(rect.x + rect.width * 0.05f, rect.y + rect.height * 0.05f, rect.width * 0.9f, rect.height * 0.9f);
		GUI.DrawTexture(rect, tex, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(tex));
	}
}
