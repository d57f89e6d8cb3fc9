/// <summary>
/// Runs its action again each time it ends; never done.
/// </summary>
[System.Serializable]
public class UiRepeatForever : UiWrapAction
{
	public static UiRepeatForever Create(UiIntervalAction action)
	{
		UiRepeatForever ret = new UiRepeatForever();
		ret.mInnerAction = action;
		return ret;
	}

	/// <summary>
	/// The time past the inner action's end carries into its next run.
	/// </summary>
	public override void Step(float deltaTime)
	{
		mInnerAction.Step(deltaTime);
		if (mInnerAction.IsDone())
		{
			// For example, a duration of 1 with 1.3 elapsed starts the next run 0.3 in.
			float diff = mInnerAction.GetElapsed() - mInnerAction.GetDuration();
			mInnerAction.StartWithTarget(mTarget);
			mInnerAction.Step(diff);
		}
	}

	public override bool IsDone()
	{
		return false;
	}

	public override UiFiniteTimeAction Reverse()
	{
		// The inner action's Reverse must give an interval action; anything else casts to null.
		return Create(mInnerAction.Reverse() as UiIntervalAction);
	}
}
