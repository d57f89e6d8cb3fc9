/// <summary>
/// A race time in seconds shown as "mm:ss.ff".
/// </summary>
[System.Serializable]
public class UiTimeCount : UiStyledText
{
	protected float mTime;

	public UiTimeCount() : base()
	{
	}

	public UiTimeCount(UiTimeCount other) : base(other)
	{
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
		// The time is formatted on every draw; SetTime only stores it.
		DrawText(renderState, TimeHelper.GetMatchTimeString(mTime));
		base.Draw(renderState);
	}
}
