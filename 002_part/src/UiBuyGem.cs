/// <summary>
/// A gem meal item of the gem shop. Its user data is the meal's IAP code (UipBuyGems sets it).
/// </summary>
[System.Serializable]
public class UiBuyGem : UiControl
{
	public UiButton mBuyBtn;

	public override void CreateChild()
	{
		// Joining the children gets the button set up and drawn with the item.
		AddChild(mBuyBtn);
	}

	/// <summary>
	/// True when the click is on this item's own button.
	/// </summary>
	public bool OnButtonClick(UiButton button)
	{
		// This is a reference comparison, so any other button gives false.
		return button == mBuyBtn;
	}
}
