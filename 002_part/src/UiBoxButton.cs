/// <summary>
/// A button drawn as a box picture; it clicks like any button.
/// </summary>
[System.Serializable]
public class UiBoxButton : UiButton
{
	/// <summary>
	/// Adds nothing to UiButton and has no copy constructor of its own.
	/// </summary>
	public UiBoxButton() : base()
	{
	}
}
