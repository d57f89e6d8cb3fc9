using UnityEngine;

/// <summary>
/// Moves the target by an offset from where it is.
/// </summary>
[System.Serializable]
public class UiMoveBy : UiIntervalAction
{
	protected Vector2 mDelta;
	protected Vector2 mStartPosition;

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
		mStartPosition = target.GetPos();
	}

	public override void Update(float deltaTime)
	{
		if (mTarget == null)
			return;
		mTarget.SetPos(mStartPosition.x + mDelta.x * deltaTime, mStartPosition.y + mDelta.y * deltaTime);
	}

	public override UiFiniteTimeAction Reverse()
	{
		return Create(mDuration, new Vector2(-mDelta.x, -mDelta.y));
	}
}
