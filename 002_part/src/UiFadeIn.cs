/// <summary>
/// Fades the target from its alpha up to 1.
/// </summary>
[System.Serializable]
public class UiFadeIn : UiIntervalAction
{
	protected float mStartAlpha;

	public static UiFadeIn Create(float duration)
	{
		UiFadeIn ret = new UiFadeIn();
		ret.InitWithDuration(duration);
		return ret;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		// The start is the alpha at start time, so the fade begins wherever the control was.
		mStartAlpha = target.GetAlpha();
	}

	public override void Update(float deltaTime)
	{
		if (mTarget == null)
			return;
		mTarget.SetAlpha(AlphaAt(deltaTime));
	}

	// The alpha at progress t (0..1).
	protected virtual float AlphaAt(float t)
	{
		// For example, start 0.4 at t=0.5 gives 0.7, and t=1 always gives 1.
		return mStartAlpha + (1f - mStartAlpha) * t;
	}

	public override UiFiniteTimeAction Reverse()
	{
		// The reverse fades out over the same duration.
		return UiFadeOut.Create(mDuration);
	}
}
