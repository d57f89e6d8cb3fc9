/// <summary>
/// An instant action that calls mCallFunc once when it runs (e.g. at the end of a sequence).
/// </summary>
[System.Serializable]
public class UiCallFunc : UiFiniteTimeAction
{
	public UiCallFunc.CallFunc mCallFunc;

	protected object mCallTarget;

	public static UiCallFunc Create(object target)
	{
		UiCallFunc ret = new UiCallFunc();
		ret.mCallTarget = target;
		return ret;
	}

	/// <summary>
	/// The progress is ignored. As an instant action it is done after one Step, so the delegate
	/// runs once per run.
	/// </summary>
	public override void Update(float deltaTime)
	{
		if (mCallFunc != null)
			mCallFunc();
	}

	/// <summary>
	/// The copy keeps the same target and the same delegate.
	/// </summary>
	public override UiFiniteTimeAction Reverse()
	{
		UiCallFunc ret = Create(mCallTarget);
		ret.mCallFunc = mCallFunc;
		return ret;
	}

	public delegate void CallFunc();
}
