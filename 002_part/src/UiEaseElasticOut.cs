using System;

/// <summary>
/// Runs its action with an elastic ease-out: it overshoots and settles at the end.
/// </summary>
[Serializable]
public class UiEaseElasticOut : UiWrapAction
{
	protected float mPeriod;

	/// <summary>
	/// period must not be zero, because it divides the sine's argument.
	/// </summary>
	public static UiEaseElasticOut Create(UiIntervalAction action, float period)
	{
		UiEaseElasticOut ret = new UiEaseElasticOut();
		ret.InitWithDuration(action.GetDuration());
		ret.mInnerAction = action;
		ret.mPeriod = period;
		return ret;
	}

	public override void Update(float deltaTime)
	{
		float t = deltaTime;
		float newT = t;
		// Progress 0 and 1 pass unchanged, so the inner action starts and ends exactly. Between
		// them the value overshoots 1 and swings back.
		if (t != 0f && t != 1f)
		{
			float s = mPeriod / 4f;
			newT = (float)(Math.Pow(2, -10 * t) * Math.Sin((t - s) * Math.PI * 2 / mPeriod) + 1);
		}
		mInnerAction.Update(newT);
	}

	public override UiFiniteTimeAction Reverse()
	{
		return Create(mInnerAction.Reverse() as UiIntervalAction, mPeriod);
	}
}
