using UnityEngine;

/// <summary>
/// Moves the target from where it is to a position: a move by the offset found when it starts.
/// </summary>
[System.Serializable]
public class UiMoveTo : UiMoveBy
{
	protected Vector2 mEndPosition;
	protected Vector2 mStartPosition;

	public static new UiMoveTo Create(float duration, Vector2 position)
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
		mDelta = new Vector2(mEndPosition.x - mStartPosition.x, mEndPosition.y - mStartPosition.y);
	}

	/// <summary>
	/// Back to where the last run started.
	/// </summary>
	public override UiFiniteTimeAction Reverse()
	{
		return Create(mDuration, mStartPosition);
	}
}
