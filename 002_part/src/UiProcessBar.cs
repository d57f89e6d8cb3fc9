using UnityEngine;

/// <summary>
/// A progress bar: a background and a fill whose width is the value's share of min..max.
/// </summary>
[System.Serializable]
public class UiProcessBar : UiControl
{
	public Texture2D mBgTexture;
	public Texture2D mBarTexture;

	protected float mMinValue;
	protected float mMaxValue = 1f;
	protected float mCurValue;

	public UiProcessBar() : base()
	{
	}

	public UiProcessBar(UiProcessBar other) : base(other)
	{
		if (other == null)
			return;
		mBgTexture = other.mBgTexture;
		mBarTexture = other.mBarTexture;
		mMinValue = other.mMinValue;
		mMaxValue = other.mMaxValue;
		mCurValue = other.mCurValue;
	}

	public void SetCurValue(float value)
	{
		mCurValue = value;
	}

	public void SetMinMaxValue(float min, float max)
	{
		mMinValue = min;
		mMaxValue = max;
	}

	/// <summary>
	/// The filled share 0..1; an empty range counts as full.
	/// </summary>
	internal float GetRate()
	{
		// A range with max at or below min shows the bar full and avoids dividing by zero.
		if (mMaxValue <= mMinValue)
			return 1f;
		// For example, min 0, max 200 and current 50 give 0.25; values outside the range clamp to
		// 0 or 1.
		return Mathf.Clamp01((mCurValue - mMinValue) / (mMaxValue - mMinValue));
	}

	protected override void Draw(UiRenderState renderState)
	{
		// Textures are drawn only on a repaint; base.Draw runs on every event.
		if (renderState.GetCurEvent() == EventType.Repaint)
		{
			Rect rect = GetRect();
			if (mBgTexture)
				GUI.DrawTexture(rect, mBgTexture, ScaleMode.StretchToFill, true);
			if (mBarTexture)
				GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width * GetRate(), rect.height), mBarTexture, ScaleMode.StretchToFill, true);
		}
		base.Draw(renderState);
	}
}
