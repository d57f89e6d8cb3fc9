/// <summary>
/// An empty action of no duration; UiSpawn pairs a lone action with it.
/// </summary>
[System.Serializable]
public class ExtraAction : UiFiniteTimeAction
{
	public static ExtraAction Create()
	{
		return new ExtraAction();
	}

	public override void Update(float deltaTime)
	{
	}

	public override void Step(float deltaTime)
	{
	}

	/// <summary>
	/// Reversing nothing gives another empty action, not this instance.
	/// </summary>
	public override UiFiniteTimeAction Reverse()
	{
		return Create();
	}
}
