/// <summary>
/// The borders of a box texture that keep their size when the box is stretched.
/// </summary>
[System.Serializable]
public class UiNineSlicing
{
	public int mLeft;
	public int mRight;
	public int mTop;
	public int mBottom;

	public UiNineSlicing()
	{
	}

	public UiNineSlicing(UiNineSlicing other)
	{
		// A null other leaves all four borders at 0.
		if (other == null)
			return;
		mLeft = other.mLeft;
		mRight = other.mRight;
		mTop = other.mTop;
		mBottom = other.mBottom;
	}
}
