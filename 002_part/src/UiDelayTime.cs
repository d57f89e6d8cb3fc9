/// <summary>
/// Waits its duration and does nothing.
/// </summary>
[System.Serializable]
public class UiDelayTime : UiIntervalAction
{
	public static UiDelayTime Create(float duration)
	{
		UiDelayTime ret = new UiDelayTime();
		ret.InitWithDuration(duration);
		return ret;
	}

	/// <summary>
	/// Only the duration matters, for example as a gap in a sequence.
	/// </summary>
	public override void Update(float deltaTime)
	{
	}

	/// <summary>
	/// A wait reversed is the same wait.
	/// </summary>
	public override UiFiniteTimeAction Reverse()
	{
		return Create(mDuration);
	}
}
