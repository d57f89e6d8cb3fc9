/// <summary>
/// Panel for the gem shop's gem tab. CreateChild registers the gem items, the UiBuyMouthCard, a
/// background box and a warning button as children; UipBuyGems fills the items' user data and
/// handles their clicks.
/// </summary>
[System.Serializable]
public class BuyGemPad : UiControl
{
	public UiBuyGem[] mBuyGemItem;

	public UiBuyMouthCard mBuyMouthCard;

	public UiBox mPadDiTex;

	public UiButton mWarningBtn;

	public override void CreateChild()
	{
		((UiControl)this).AddChild((UiControl[])(object)this.mBuyGemItem);
		((UiControl)this).AddChild((UiControl)(object)this.mBuyMouthCard);
		((UiControl)this).AddChild((UiControl)(object)this.mPadDiTex);
		((UiControl)this).AddChild((UiControl)(object)this.mWarningBtn);
	}
}
