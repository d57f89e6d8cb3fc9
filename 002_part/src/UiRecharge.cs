/*
 * Recharge panel with a background, a gem box, title and content labels, and a click button.
 * CreateChild adds the button last. DoButtonAction reports true only when the given control is
 * this panel's own button, which leaves the response to the caller. RefreshUI does nothing here.
 */
using UnityEngine;
using System;

[Serializable]
public class UiRecharge : UiControl
{
	public UiBox mBg;
	public UiBox mGemBg;
	public UiFancyButton mClickBtn;
	public UiLabel mTitleLbl;
	public UiLabel mContentLbl;
	
	public UiRecharge() : base() {}
	
	public UiRecharge(UiRecharge other) : base(other)
	{
		mBg = new UiBox(other.mBg);
		mGemBg = new UiBox(other.mGemBg);
		mClickBtn = new UiFancyButton(other.mClickBtn);
		mTitleLbl = new UiLabel(other.mTitleLbl);
		mContentLbl = new UiLabel(other.mContentLbl);
	}
	
	public override void CreateChild()
	{
		this.AddChild( mBg );
		this.AddChild( mGemBg );
		this.AddChild( mTitleLbl );
		this.AddChild( mContentLbl );
		this.AddChild( mClickBtn );
	}
	
	public virtual void RefreshUI()
	{	
	}
	
	/// <summary>
	/// Returns true only for a reference match with mClickBtn. Every other control yields false.
	/// </summary>
	public virtual bool DoButtonAction( UiControl button )
	{	
		if( button == mClickBtn )
		    return true;
		return false;
	}
	
	public override void OnProcessResume()
	{	
		mTitleLbl.OnProcessResume();
		mContentLbl.OnProcessResume();
		// The button's text context is resumed along with the two labels.
		mClickBtn.mContext.OnProcessResume();
	}
}
