/*
 * Map selection card. ChangeMapData stores a UiMapBoxData, and UpdateUI pushes its texture, name,
 * best time, star count and lock state into the child widgets. The copy constructor makes a new
 * instance of every child, and CreateChild registers them, passing the star array in one AddChild
 * call. Tick and Draw only defer to the base class.
 */
using UnityEngine;
using System;

[Serializable]
public class UiNewMapBox : UiControl
{
	public UiBox	mMapBox;
	public UiBox	mRaceTrackBox;
	public UiBox	mLockBox;
	public UiBox	mFrameBox;
	public UiBox	mTitle;
	
	public UiLabel	mMapName;
	public UiTimeCount mRaceTime;
	/// <summary>
	/// Three star slots. UpdateUI shows the first mStarCount of them, so a count of 2 shows indices
	/// 0 and 1 and a count of 0 hides all three.
	/// </summary>
	public UiBox[]	mRaceStar = new UiBox[3];
	
	public UiBox	mCareerLogo;
	
	/// <summary>
	/// Set only by ChangeMapData. UpdateUI returns early while it is still null.
	/// </summary>
	private UiMapBoxData mMapData;

	public UiNewMapBox() : base() {}
	
	public UiNewMapBox(UiNewMapBox other) : base(other)
	{
		mMapBox = new UiBox(other.mMapBox);
		mRaceTrackBox = new UiBox(other.mRaceTrackBox);
		mLockBox = new UiBox(other.mLockBox);
		mFrameBox = new UiBox(other.mFrameBox);
		mTitle = new UiBox(other.mTitle);
		
		mMapName = new UiLabel(other.mMapName);
		mRaceTime = new UiTimeCount(other.mRaceTime);
		for (int i = 0; i < mRaceStar.Length; i++)
			mRaceStar[i] = new UiBox(other.mRaceStar[i]);
		mCareerLogo = new UiBox(other.mCareerLogo);
	}
	
	public override void CreateChild()
	{
		this.AddChild(mMapBox);
		this.AddChild(mRaceTrackBox);
		this.AddChild(mLockBox);
		this.AddChild(mFrameBox);
		this.AddChild(mTitle);
		
		this.AddChild(mMapName);
		this.AddChild(mRaceTime);
		this.AddChild(mRaceStar);
		this.AddChild(mCareerLogo);
	}
	
	public virtual void ChangeMapData( UiMapBoxData mapData )
	{
		// A null argument is ignored, so the previous data and the UI built from it stay as they
		// were.
		if( mapData == null )
			return;
		mMapData = mapData;
		// 根据数据修改UI
		this.UpdateUI();
	}
	
	public virtual void  ChangeSelect( bool select ){}
	
	public override void  Tick( float deltaTime )
	{
		base.Tick( deltaTime );
	}
	
	public virtual void  SetCareerLogo(Texture2D logoTex)
	{
		mCareerLogo.SetTexture(logoTex);
	}
	
	protected override void Draw( UiRenderState renderState )
	{
		base.Draw( renderState );
	}
	
	void UpdateUI()
	{
		if( mMapData == null )
			return;
		
        mMapBox.SetTexture(mMapData.GetMapTexture());
		mMapName.SetText(mMapData.mMapName);
		mRaceTime.SetTime(mMapData.mBestTime);
		// Star counts above three still show exactly three, because the loop is bounded by the
		// array length.
		for (int i = 0; i < mRaceStar.Length; i++)
			mRaceStar[i].SetVisible(i < mMapData.mStarCount);
		// 解锁显示
		mLockBox.SetVisible(mMapData.mIsLock);
		// 锁的动画 scale
		if (mMapData.mIsLock) {
            // Only locked maps play the fade and scale animations. An unlocked map just hides the
            // lock box.
            mLockBox.PlayFadeAnim();
			mLockBox.PlayScaleAnim();
		}
	}
	
	/// <summary>
	/// Only the map name label is resumed here.
	/// </summary>
	public override void  OnProcessResume()
	{
		mMapName.OnProcessResume();
	}
}
