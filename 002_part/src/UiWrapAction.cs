/// <summary>
/// An action that runs another action (mInnerAction) on its own target: starts and stops it with itself.
/// </summary>
[System.Serializable]
public abstract class UiWrapAction : UiIntervalAction
{
	protected UiIntervalAction mInnerAction;

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		// The inner action gets this action's own target and is started after it.
		mInnerAction.StartWithTarget(target);
	}

	public override void Stop()
	{
		// The inner action is stopped first.
		mInnerAction.Stop();
		base.Stop();
	}
}
