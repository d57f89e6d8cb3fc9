using UnityEngine;

/// <summary>
/// Moves the target by an offset, each update by the step since the last, so moves running
/// together add up.
/// </summary>
[System.Serializable]
public class UiMoveBy : UiIntervalAction
{
	protected Vector2 mDelta;
	protected float mLastTime;

	public static UiMoveBy Create(float duration, Vector2 delta)
	{
		UiMoveBy ret = new UiMoveBy();
		ret.InitWithDuration(duration);
		ret.mDelta = delta;
		return ret;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		// Reset so that a restart moves the whole offset again.
		mLastTime = 0f;
	}

	public override void Update(float deltaTime)
	{
		if (mTarget == null)
			return;
		Vector2 pos = mTarget.GetPos();
		// Moves by the change in progress. With delta (100,0), going from 0.3 to 0.5 moves 20.
		mTarget.SetPos(pos.x + mDelta.x * (deltaTime - mLastTime), pos.y + mDelta.y * (deltaTime - mLastTime));
		mLastTime = deltaTime;
	}

	public override UiFiniteTimeAction Reverse()
	{
		// The reverse moves back by the opposite offset over the same time.
		return Create(mDuration, new Vector2(-mDelta.x, -mDelta.y));
	}
}
