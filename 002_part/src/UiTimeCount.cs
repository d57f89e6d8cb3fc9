using UnityEngine;

/// <summary>
/// A race time in seconds shown as "mm:ss.ff".
/// </summary>
[System.Serializable]
public class UiTimeCount : UiControl
{
	public NewStyle mStyle;

	protected float mTime;

	public UiTimeCount() : base()
	{
		mStyle = new NewStyle();
	}

	public UiTimeCount(UiTimeCount other) : base(other)
	{
		mStyle = other != null && other.mStyle != null ? new NewStyle(other.mStyle) : new NewStyle();
		if (other == null)
			return;
		mTime = other.mTime;
	}

	public void SetTime(float time)
	{
		mTime = time;
	}

	protected override void Draw(UiRenderState renderState)
	{
		if (renderState.GetCurEvent() == EventType.Repaint)
			UIDraw.DrawText(GetRect(), TimeHelper.GetMatchTimeString(mTime), mStyle._UIFont, mStyle._TextStyle, mStyle._TextAlign, mStyle.IsUseEdge());
		base.Draw(renderState);
	}
}
