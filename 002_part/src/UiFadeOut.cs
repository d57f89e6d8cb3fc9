/// <summary>
/// Fades the target from its alpha down to 0 (a fade-in the other way).
/// </summary>
[System.Serializable]
public class UiFadeOut : UiFadeIn
{
	public static new UiFadeOut Create(float duration)
	{
		UiFadeOut ret = new UiFadeOut();
		ret.InitWithDuration(duration);
		return ret;
	}

	protected override float AlphaAt(float t)
	{
		// For example, start 0.8 at t=0.25 gives 0.6, and t=1 always gives 0.
		return mStartAlpha * (1f - t);
	}

	public override UiFiniteTimeAction Reverse()
	{
		// The reverse fades in from the alpha then current.
		return UiFadeIn.Create(mDuration);
	}
}
