/*
 * Stage entry with a background, up to three star boxes and a stage button. SetStar shows a
 * leading run of the stars. DoButtonAction matches the button but takes no action.
 */
using UnityEngine;
using System;

[Serializable]
public class UiRootStage : UiControl
{
	private readonly int	STAR_MAX;

	//声明
	public UiBox	mBg;
	public UiBox[]	mStar;
	public UiButton	mStageBtn;
	
	public UiRootStage() : base() {
		STAR_MAX = 3;
		mStar = new UiBox[STAR_MAX];
	}

	public UiRootStage(UiRootStage other) : base(other)
	{
		STAR_MAX = 3;
		mStar = new UiBox[STAR_MAX];
		mBg = new UiBox(other.mBg);
		// Stars are copied only as far as both arrays reach. If the source holds fewer than three,
		// the remaining slots stay null.
		int i = Mathf.Min(mStar.Length, other.mStar.Length);
		for (int j=0; j<i; j++)
			mStar[j] = new UiBox(other.mStar[j]);
		mStageBtn = new UiButton(other.mStageBtn);
	}

	public override void CreateChild()
	{
		this.AddChild(mBg);
		this.AddChild(mStar);
		this.AddChild(mStageBtn);
	}

	/// <summary>
	/// Counts above the array size are clamped. For example, 5 becomes 3 and shows every star,
	/// while 1 shows only index 0.
	/// </summary>
	public virtual void SetStar(uint starCnt)
	{
		if (starCnt > mStar.Length)
			starCnt = (uint)(mStar.Length);
		for (int i=0; i<mStar.Length; i++)
			mStar[i].SetVisible(i < starCnt);
	}

	public virtual void DoButtonAction( UiControl button )
	{	
		if( button == mStageBtn )
		{
		}
	}
}
