/*
 * Leaderboard entry. SetRank picks a background texture for places one to three, or a shared one
 * for the rest, and prints the number. IsMyRank chooses the color that the name, mobile and reward
 * labels get. Each label reads the color only when its setter runs, so IsMyRank must be called
 * before SetName, SetMobile and SetReward for those labels to change.
 */
using UnityEngine;
using System;

[Serializable]
public class UiRank : UiControl
{
	public UiBox mBg;
	public UiBox mRankBg;	// 排名背景框
	public UiLabel mRankLbl;
	public UiLabel mNameLbl;
	public UiLabel mMobileLbl;
	public UiLabel mRewardLbl;
	public Texture2D mNo1Bg;
	public Texture2D mNo2Bg;
	public Texture2D mNo3Bg;
	public Texture2D mNoOtherBg;
	
	public Color mMyColor;
	public Color mOtherColor;
	/// <summary>
	/// Color applied by the three label setters. It changes only through IsMyRank.
	/// </summary>
	private Color mLabelColor;

	/// <summary>
	/// mOtherColor still holds its default Color here, so mLabelColor starts at that default rather
	/// than at any configured color.
	/// </summary>
	public UiRank() : base() {
		mLabelColor = mOtherColor;
	}
	
	public UiRank(UiRank other) : base(other)
	{
		mBg = new UiBox(other.mBg);
		mRankBg = new UiBox(other.mRankBg);
		mRankLbl = new UiLabel(other.mRankLbl);
		mNameLbl = new UiLabel(other.mNameLbl);
		mMobileLbl = new UiLabel(other.mMobileLbl);
		mRewardLbl = new UiLabel(other.mRewardLbl);
		mNo1Bg = other.mNo1Bg;
		mNo2Bg = other.mNo2Bg;
		mNo3Bg = other.mNo3Bg;
		mNoOtherBg = other.mNoOtherBg;
		mMyColor = other.mMyColor;
		mOtherColor = other.mOtherColor;
	}
	
	public override void  CreateChild()
	{
		this.AddChild( mBg );
		this.AddChild( mRankBg );
		this.AddChild( mRankLbl );
		this.AddChild( mNameLbl );
		this.AddChild( mMobileLbl );
		this.AddChild( mRewardLbl );
	}
	
	public virtual void  IsMyRank( bool isMine )
	{
		if (isMine)
			mLabelColor = mMyColor;
		else
			mLabelColor = mOtherColor;
	}
	
	/// <summary>
	/// Ranks of 1 or less, including 0 and negative values, use the first-place texture. For
	/// example, 5 falls through to mNoOtherBg while the label still shows "5".
	/// </summary>
	public virtual void  SetRank( int rank )
	{
		if (rank <= 1)
			mRankBg.SetTexture( mNo1Bg );	// no.1
		else if (rank <= 2)
			mRankBg.SetTexture( mNo2Bg );	// no.2
		else if (rank <= 3)
			mRankBg.SetTexture( mNo3Bg );	// no.3
		else
			mRankBg.SetTexture( mNoOtherBg );	// 其它
		mRankLbl.SetText( rank.ToString() );
	}
	
	/// <summary>
	/// Uses whichever color IsMyRank last selected.
	/// </summary>
	public override void  SetName( string name )
	{
		mNameLbl.SetText( name );
		mNameLbl.SetTextColor(mLabelColor);
	}
	
	public virtual void  SetMobile( string mobile )
	{
		mMobileLbl.SetText( mobile );
		mMobileLbl.SetTextColor(mLabelColor);
	}

	public virtual void  SetReward( string reward )
	{
		mRewardLbl.SetText( reward );
		mRewardLbl.SetTextColor(mLabelColor);
	}
}
