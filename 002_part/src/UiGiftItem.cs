/*
 * Shows a gift as an icon box with a number. CreateChild registers both as children, and
 * SetTexture and SetNumber forward to them.
 */
using UnityEngine;

// UI element
[System.Serializable]
public class UiGiftItem : UiControl {
	public UiBox	mGiftItem;
	public UiNumber	mGiftNum;
	
	public UiGiftItem() : base() {
		
	}
	
	public UiGiftItem(UiGiftItem other) : base(other) {
		mGiftItem = new UiBox( other.mGiftItem );
		mGiftNum = new UiNumber( other.mGiftNum);
	}
	
	public override void CreateChild() {
		AddChild( mGiftItem );
		AddChild( mGiftNum);
	}
	
	public virtual void SetTexture(Texture2D tex) {
		mGiftItem.SetTexture(tex);
	}
	
	public virtual void SetNumber(int num) {
		mGiftNum.SetCurValue(num);
	}
}
