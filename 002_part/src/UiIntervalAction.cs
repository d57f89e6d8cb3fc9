using UnityEngine;

/// <summary>
/// An action that lasts mDuration seconds: Step adds the frame time and calls Update with the
/// progress elapsed / duration (clamped to 0..1).
/// </summary>
[System.Serializable]
public class UiIntervalAction : UiFiniteTimeAction
{
	protected float mElapsed;

	public bool InitWithDuration(float duration)
	{
		mDuration = duration;
		mElapsed = 0f;
		return true;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		// Reset on each start, so a reused action runs its whole duration again.
		mElapsed = 0f;
	}

	public override void Step(float deltaTime)
	{
		mElapsed += deltaTime;
		// Zero or negative duration gives progress 1 at once. Duration 0.5 and elapsed 0.2 give
		// 0.4.
		float progress = mDuration > 0f ? mElapsed / mDuration : 1f;
		Update(Mathf.Clamp01(progress));
	}

	public override bool IsDone()
	{
		// The last Update is clamped to 1, so the action ends exactly at its end state.
		return mElapsed >= mDuration;
	}

	internal float GetElapsed()
	{
		return mElapsed;
	}
}
