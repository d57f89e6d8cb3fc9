using UnityEngine;

/// <summary>
/// Moves the target from where it is to a position.
/// </summary>
[System.Serializable]
public class UiMoveTo : UiIntervalAction
{
	protected Vector2 mEndPosition;
	protected Vector2 mStartPosition;

	public static UiMoveTo Create(float duration, Vector2 position)
	{
		UiMoveTo ret = new UiMoveTo();
		ret.InitWithDuration(duration);
		ret.mEndPosition = position;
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
		mTarget.SetPos(mStartPosition.x + (mEndPosition.x - mStartPosition.x) * deltaTime,
			mStartPosition.y + (mEndPosition.y - mStartPosition.y) * deltaTime);
	}

	/// <summary>
	/// Back to where the last run started.
	/// </summary>
	public override UiFiniteTimeAction Reverse()
	{
		return Create(mDuration, mStartPosition);
	}
}
