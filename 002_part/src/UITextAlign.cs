/// <summary>
/// Where text sits in its rect: horizontal 0 left, 1 centre, 2 right; vertical 0 top, 1 middle,
/// 2 bottom.
/// </summary>
[System.Serializable]
public class UITextAlign
{
	public int mHorizontal;
	public int mVertical;

	public UITextAlign()
	{
	}

	public UITextAlign(UITextAlign other)
	{
		// A null source leaves both values at 0, which is top left.
		if (other == null)
			return;
		mHorizontal = other.mHorizontal;
		mVertical = other.mVertical;
	}
}
