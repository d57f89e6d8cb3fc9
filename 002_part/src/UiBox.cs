using UnityEngine;

/// <summary>
/// A picture (optionally nine-sliced) with children drawn over it.
/// </summary>
[System.Serializable]
public class UiBox : UiControl
{
	public Texture2D mTexture;
	public UiNineSlicing mNineSlicing;
	public float mAnimTime = 0.5f;

	public UiBox() : base()
	{
		mNineSlicing = new UiNineSlicing();
	}

	public UiBox(UiBox other) : base(other)
	{
		// The borders are copied, so the two boxes never share one UiNineSlicing. A null other
		// gives all-zero borders.
		mNineSlicing = new UiNineSlicing(other != null ? other.mNineSlicing : null);
		if (other == null)
			return;
		mTexture = other.mTexture;
		mAnimTime = other.mAnimTime;
	}

	public void SetTexture(Texture2D tex)
	{
		mTexture = tex;
	}

	/// <summary>
	/// Fades the box in from transparent.
	/// </summary>
	public void PlayFadeAnim()
	{
		// UiFadeIn fades from the alpha the control has when it starts, so the box is set
		// transparent first.
		SetAlpha(0f);
		RunUiAction(UiFadeIn.Create(mAnimTime));
	}

	/// <summary>
	/// Grows the box from half its size, about its centre, back to its size.
	/// </summary>
	public void PlayScaleAnim()
	{
		float x = GetX();
		float y = GetY();
		float w = GetWidth();
		float h = GetHeight();
		// For example, 200x100 at (0,0) starts as 100x50 at (50,25), which keeps the centre at
		// (100,50).
		SetPos(x + w / 4f, y + h / 4f);
		SetWidth(w / 2f);
		SetHeight(h / 2f);
		RunUiAction(UiSpawn.CreateWithTwoActions(
			UiMoveTo.Create(mAnimTime, new Vector2(x, y)),
			UiSizeTo.Create(mAnimTime, w, h)));
	}

	protected override void Draw(UiRenderState renderState)
	{
		// The picture is drawn only on Repaint. The children are drawn on every event.
		if (mTexture && renderState.GetCurEvent() == EventType.Repaint)
			GUI.DrawTexture(GetRect(), mTexture, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(mTexture));
		base.Draw(renderState);
	}
}
