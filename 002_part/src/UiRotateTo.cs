/// <summary>
/// Turns the target to an angle in degrees, the short way round.
/// </summary>
[System.Serializable]
public class UiRotateTo : UiIntervalAction
{
	protected float mEndAngle;
	protected float mStartAngle;
	protected float mDiffAngle;

	public static UiRotateTo Create(float duration, float angle)
	{
		UiRotateTo ret = new UiRotateTo();
		ret.InitWithDuration(duration);
		ret.mEndAngle = angle;
		return ret;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		// C# % keeps the sign, so -390 gives -30; an end of 170 then gives a diff of 200, cut to
		// -160.
		mStartAngle = target.GetRotation() % 360f;
		mDiffAngle = mEndAngle - mStartAngle;
		if (mDiffAngle > 180f)
			mDiffAngle -= 360f;
		if (mDiffAngle < -180f)
			mDiffAngle += 360f;
	}

	public override void Update(float deltaTime)
	{
		if (mTarget == null)
			return;
		// deltaTime is progress from 0 to 1; at 1 the angle is start plus diff, here -190 rather
		// than 170, though both face the same way.
		mTarget.SetRotation(mStartAngle + mDiffAngle * deltaTime);
	}

	public override UiFiniteTimeAction Reverse()
	{
		return Create(mDuration, mStartAngle);
	}
}
