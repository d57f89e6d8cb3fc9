/// <summary>
/// Runs its action with a bounce ease-out: it reaches the end and bounces back to it.
/// </summary>
[System.Serializable]
public class UiEaseBounceOut : UiWrapAction
{
	public static UiEaseBounceOut Create(UiIntervalAction action)
	{
		UiEaseBounceOut ret = new UiEaseBounceOut();
		ret.InitWithDuration(action.GetDuration());
		ret.mInnerAction = action;
		return ret;
	}

	public override void Update(float deltaTime)
	{
		// The argument is the progress 0..1, not a time.
		mInnerAction.Update(BounceTime(deltaTime));
	}

	private static float BounceTime(float t)
	{
		// Segments meet at 1 (t≈0.364), dip to 0.75, 0.9375 and 0.984375, and end at exactly 1
		// when t=1. t=0 gives 0.
		if (t < 1f / 2.75f)
			return 7.5625f * t * t;
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	public override UiFiniteTimeAction Reverse()
	{
		return Create(mInnerAction.Reverse() as UiIntervalAction);
	}
}
