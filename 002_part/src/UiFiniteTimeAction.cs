/// <summary>
/// Base of the UI actions (cocos2d style). The action manager calls Step(dt) each frame; an
/// interval action turns the time into a progress 0..1 and calls Update(progress), which
/// composite actions (UiSpawn, UiSequence, eases) forward to their children.
/// </summary>
[System.Serializable]
public class UiFiniteTimeAction
{
	protected float mDuration;
	protected UiControl mTarget;

	public virtual float GetDuration()
	{
		return mDuration;
	}

	public virtual void StartWithTarget(UiControl target)
	{
		mTarget = target;
	}

	public virtual void Stop()
	{
		// With the target cleared, the subclasses' Update does nothing after Stop.
		mTarget = null;
	}

	/// <summary>
	/// progress runs from 0 to 1 over the action's duration.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
	}

	/// <summary>
	/// One frame of deltaTime seconds.
	/// </summary>
	public virtual void Step(float deltaTime)
	{
		// An instant action ignores the time and runs its end state at once.
		Update(1f);
	}

	/// <summary>
	/// An instant action is done once it has run.
	/// </summary>
	public virtual bool IsDone()
	{
		// The manager stops and drops it in the same frame as its one Step.
		return true;
	}

	public virtual UiFiniteTimeAction Reverse()
	{
		// Null: the base has no reverse.
		return null;
	}
}
