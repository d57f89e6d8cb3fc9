/// <summary>
/// Fades the target from its alpha down to 0.
/// </summary>
[System.Serializable]
public class UiFadeOut : UiIntervalAction
{
	protected float mStartAlpha;

	public static UiFadeOut Create(float duration)
	{
		UiFadeOut ret = new UiFadeOut();
		ret.InitWithDuration(duration);
		return ret;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		mStartAlpha = target.GetAlpha();
	}

	public override void Update(float deltaTime)
	{
		if (mTarget == null)
			return;
		mTarget.SetAlpha(mStartAlpha * (1f - deltaTime));
	}

	public override UiFiniteTimeAction Reverse()
	{
		return UiFadeIn.Create(mDuration);
	}
}
