/// <summary>
/// Panel for the money tab. CreateChild registers the recharge items and a background box;
/// UipBuyGems reads mRechargeItem to handle clicks.
/// </summary>
[System.Serializable]
public class BuyMoneyPad : UiControl
{
	public UiRecharge[] mRechargeItem;

	public UiBox mPadDiTex;

	public virtual void BuyGemPad()
	{
	}

	public override void CreateChild()
	{
		((UiControl)this).AddChild((UiControl[])(object)this.mRechargeItem);
		((UiControl)this).AddChild((UiControl)(object)this.mPadDiTex);
	}
}
