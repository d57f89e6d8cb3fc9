using System;

/// <summary>
/// Runs two actions one after the other; the sequence lasts as long as both. Its progress is
/// split at the first action's share of the duration.
/// </summary>
[Serializable]
public class UiSequence : UiIntervalAction
{
	protected UiFiniteTimeAction mActionOne;
	protected UiFiniteTimeAction mActionTwo;
	protected float mSplit;
	protected int mLast;

	/// <summary>
	/// Folds the array left: A, B, C gives Sequence(Sequence(A, B), C); a single action is paired
	/// with ExtraAction.Create(); an empty array gives null.
	/// </summary>
	public static UiSequence Create(Array actions)
	{
		int count = actions.Length;
		if (count == 0)
			return null;

		UiFiniteTimeAction prev = actions.GetValue(0) as UiFiniteTimeAction;
		if (count > 1)
		{
			for (int i = 1; i < count; ++i)
				prev = CreateWithTwoActions(prev, actions.GetValue(i) as UiFiniteTimeAction);
		}
		else
			prev = CreateWithTwoActions(prev, ExtraAction.Create());
		return (UiSequence)prev;
	}

	public static UiSequence CreateWithTwoActions(UiFiniteTimeAction one, UiFiniteTimeAction two)
	{
		UiSequence ret = new UiSequence();
		ret.InitWithTwoActions(one, two);
		return ret;
	}

	public virtual bool InitWithTwoActions(UiFiniteTimeAction one, UiFiniteTimeAction two)
	{
		if (one == null || two == null)
		{
			UnityEngine.Debug.LogError("ActionOne Or ActionTwo is Null , Both of Them must be not null!!!");
			return false;
		}
		float d = one.GetDuration() + two.GetDuration();
		InitWithDuration(d);
		mActionOne = one;
		mActionTwo = two;
		// For example, actions of 1 s and 3 s give a duration of 4 s and a split of 0.25. A total
		// of zero gives a split of 1.
		mSplit = d > 0f ? one.GetDuration() / d : 1f;
		mLast = -1;
		return true;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		mLast = -1;
	}

	public override void Stop()
	{
		// Only the part last run is stopped.
		if (mLast == 0)
			mActionOne.Stop();
		else if (mLast == 1)
			mActionTwo.Stop();
		base.Stop();
	}

	/// <summary>
	/// Finishes the first action (progress 1) before the second starts, so a skipped first action
	/// still reaches its end; an instant action that has run is not run again. Going back over the
	/// split (an ease that bounces) goes on with the first action from where it first started.
	/// </summary>
	public override void Update(float deltaTime)
	{
		float t = deltaTime;
		int found;
		float newT;
		if (t < mSplit)
		{
			found = 0;
			// With a split of 0.25, t = 0.125 runs the first action at 0.5, and t = 0.625 runs the
			// second at 0.5.
			newT = mSplit != 0f ? t / mSplit : 1f;
		}
		else
		{
			found = 1;
			newT = mSplit >= 1f ? 1f : (t - mSplit) / (1f - mSplit);
		}

		if (found == 1)
		{
			// The second part was reached with the first never started: it is started and brought
			// to its end.
			if (mLast == -1)
			{
				mActionOne.StartWithTarget(mTarget);
				mActionOne.Update(1f);
			}
			else if (mLast == 0)
			{
				mActionOne.Update(1f);
			}
		}
		else if (mLast == 1)
		{
			// Going back before the split resets the second action to its start and stops it.
			mActionTwo.Update(0f);
			mActionTwo.Stop();
		}

		UiFiniteTimeAction action = found == 0 ? mActionOne : mActionTwo;
		// An action that has finished in the same part is not updated again.
		if (found == mLast && action.IsDone())
			return;
		if (found != mLast && mLast != 1)
			action.StartWithTarget(mTarget);
		action.Update(newT);
		mLast = found;
	}

	public override UiFiniteTimeAction Reverse()
	{
		// The reverse runs the reversed actions in the opposite order.
		return CreateWithTwoActions(mActionTwo.Reverse(), mActionOne.Reverse());
	}
}
