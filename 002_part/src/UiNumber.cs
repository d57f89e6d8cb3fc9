/// <summary>
/// A whole number drawn as text in a style.
/// </summary>
[System.Serializable]
public class UiNumber : UiStyledText
{
	protected int mCurValue;

	public UiNumber() : base()
	{
	}

	public UiNumber(UiNumber other) : base(other)
	{
		if (other == null)
			return;
		mCurValue = other.mCurValue;
	}

	public void SetCurValue(int value)
	{
		mCurValue = value;
	}

	protected override void Draw(UiRenderState renderState)
	{
		// Always drawn, so zero shows as "0", unlike UiLabel, which skips empty text.
		DrawText(renderState, mCurValue.ToString());
		base.Draw(renderState);
	}
}
