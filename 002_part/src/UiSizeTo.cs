/// <summary>
/// Resizes the target from its size to a width and height.
/// </summary>
[System.Serializable]
public class UiSizeTo : UiIntervalAction
{
	protected float mEndWidth;
	protected float mEndHeight;
	protected float mStartWidth;
	protected float mStartHeight;

	public static UiSizeTo Create(float duration, float width, float height)
	{
		UiSizeTo ret = new UiSizeTo();
		ret.InitWithDuration(duration);
		ret.mEndWidth = width;
		ret.mEndHeight = height;
		return ret;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		// The start size is read at each start, so reusing the action on another control resizes
		// from that control's size.
		mStartWidth = target.GetWidth();
		mStartHeight = target.GetHeight();
	}

	public override void Update(float deltaTime)
	{
		if (mTarget == null)
			return;
		// deltaTime is progress from 0 to 1: a width going from 100 to 300 is 200 at 0.5, with
		// width and height moving together.
		mTarget.SetWidth(mStartWidth + (mEndWidth - mStartWidth) * deltaTime);
		mTarget.SetHeight(mStartHeight + (mEndHeight - mStartHeight) * deltaTime);
	}

	public override UiFiniteTimeAction Reverse()
	{
		// The reverse resizes back to the size read by the last StartWithTarget, over the same
		// duration.
		return Create(mDuration, mStartWidth, mStartHeight);
	}
}
