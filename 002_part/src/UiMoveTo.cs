using UnityEngine;

/// <summary>
/// Moves the target from where it is to a position: each update sets the point on the way from
/// where it started, so it ends at the position whatever else moved the target meanwhile.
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
		// The start is taken when the action starts, since Create gives only the end.
		mStartPosition = target.GetPos();
		// From (50,25) to (0,0) the delta is (-50,-25), so progress 0.5 places the target at
		// (25,12.5).
		mDelta = new Vector2(mEndPosition.x - mStartPosition.x, mEndPosition.y - mStartPosition.y);
	}

	public override void Update(float deltaTime)
	{
		if (mTarget == null)
			return;
		// Sets the place outright rather than adding to it, so the last update always lands on the
		// end.
		mTarget.SetPos(mStartPosition.x + mDelta.x * deltaTime, mStartPosition.y + mDelta.y * deltaTime);
	}

	/// <summary>
	/// Back to where the last run started.
	/// </summary>
	public override UiFiniteTimeAction Reverse()
	{
		// Before any run, mStartPosition is (0,0), and the reverse then goes there.
		return Create(mDuration, mStartPosition);
	}
}
