/*
 * Horizontal bar that shows a current value and a next value against a maximum, with each fill
 * box's width scaled from mMaxWidth. SetMaxWidth and SetMaxValue should come before SetCurValue
 * and SetNextValue, because those setters read both when they compute widths, and the widths are
 * not recomputed when the maximum changes. A maximum of zero or less hides the whole bar, and
 * later value setters then hide their own fill.
 */
using UnityEngine;
using System;

[Serializable]
public class UiSkillBar : UiControl
{
	public UiBox	mBg;
	public UiBox	mNextValue;
	public UiBox	mCurValue;
	public UiBox	mSplash;
	
	/// <summary>
	/// Full pixel width of the bar. It sets the background and control width and bounds each fill.
	/// </summary>
	public int 		mMaxWidth;

	//声明
	protected float mCurVal;
	protected float mNextVal;
	/// <summary>
	/// Starts at 100, so value setters work even before SetMaxValue is called.
	/// </summary>
	protected float mMaxVal = 100.0f;
	
	public UiSkillBar() : base() {}
	
	public UiSkillBar(UiSkillBar other) : base(other)
	{
		mBg = new UiBox(other.mBg);
		mNextValue = new UiBox(other.mNextValue);
		mCurValue = new UiBox(other.mCurValue);
		mSplash = new UiBox(other.mSplash);
		mMaxWidth = other.mMaxWidth;
	}

	public override void CreateChild()
	{
		this.AddChild( mBg );
		this.AddChild( mNextValue );
		this.AddChild( mCurValue );
		this.AddChild( mSplash );
	}
	
	public virtual int GetMaxWidth()
	{
		return mMaxWidth;
	}
	
	public virtual void SetMaxWidth( int max )
	{
		mMaxWidth = max;
	}
	
	public virtual float GetMaxValue()
	{
		return mMaxVal;
	}

	public virtual void SetMaxValue( float max )
	{
		mMaxVal = max;
		if (mMaxVal <= 0)
		{
			this.SetVisible(false);
			return;
		}
		
		// The background and the control itself take the full width only when the maximum is
		// positive.
		mBg.SetWidth(mMaxWidth);
		this.SetWidth( mMaxWidth );
		this.SetVisible(true);
	}
	
	public virtual float GetCurValue()
	{
		return mCurVal;
	}
	
	public virtual void SetCurValue( float cur )
	{
		mCurVal = cur;
		// A value of zero or below hides the fill instead of giving it a zero width.
		if (mCurVal <= 0 || mMaxVal <= 0)
		{
			mCurValue.SetVisible(false);
			return;
		}
		
		// The nine-slice left and right borders are always kept, and only the rest of the width
		// scales. For example, borders of 5+5, mMaxWidth 200 and a value of 50 of 100 give 10 +
		// 0.5 * 190 = 105. Values above the maximum are not clamped.
		int offset  = (mCurValue.mNineSlicing.mLeft + mCurValue.mNineSlicing.mRight);
		float not_offset_width = mMaxWidth - offset;
		mCurValue.SetWidth( offset + ((mCurVal / mMaxVal) * not_offset_width));
		mCurValue.SetVisible(true);
	}
	
	public virtual float GetNextValue()
	{
		return mNextVal;
	}
	
	public virtual void SetNextValue( float next )
	{
		mNextVal = next;
		if (mNextVal <= 0 || mMaxVal <= 0)
		{
			mNextValue.SetVisible(false);
			return;
		}

		// Same width rule as SetCurValue, applied to the next-value box with its own borders.
		int offset  = (mNextValue.mNineSlicing.mLeft + mNextValue.mNineSlicing.mRight);
		float not_offset_width = mMaxWidth - offset;
		mNextValue.SetWidth( offset + ((mNextVal / mMaxVal) * not_offset_width));
		mNextValue.SetVisible(true);
	}

	/// <summary>
	/// These toggles bypass the value checks and only flip visibility.
	/// </summary>
	public virtual void VisibleCurValue( bool visible )
	{
		mCurValue.SetVisible(visible);
	}

	public virtual void VisibleNextValue( bool visible )
	{
		mNextValue.SetVisible(visible);
	}
	
	/// <summary>
	/// Shows or hides only the background box, not the whole bar.
	/// </summary>
	public virtual void VisibleMaxValue( bool visible )
	{
		mBg.SetVisible(visible);
	}
}
