/*
 * Stores a rank value and uses it as a zero-based index into mRankTexture. Draw renders the
 * matching texture inside the control's rect on repaint events.
 */
using UnityEngine;
using System;

[Serializable]
public class UiResultRank : UiControl
{
	//声明
	private int mCurRank;
	private Texture2D mCurTexture;
	public Texture2D[] mRankTexture = new Texture2D[4];
	
	//更改当前数值
	public virtual void SetCurValue( int val )
	{
		mCurRank = val;
	}

	public virtual int GetCurValue()
	{
		return mCurRank;
	}

	protected override void Draw( UiRenderState renderState )
	{
		if (Event.current.type != EventType.repaint)
		{
			return;
		}
		// Values outside 0 to length minus 1 draw nothing. With four slots, 4 and -1 are both
		// skipped.
		if (mCurRank < 0 || mCurRank >= mRankTexture.Length)
		{
			return;
		}
		
		GUI.BeginGroup( GetRect() );
		Texture2D tex = mRankTexture[mCurRank];
		// Empty slots are skipped. Otherwise the texture is drawn at its own pixel size from the
		// group's top-left corner, with alpha blending when GuiCtrl.HasAlpha reports it.
		if( tex )
       		GUI.DrawTexture( new Rect( 0, 0, tex.width, tex.height ), tex, ScaleMode.StretchToFill, GuiCtrl.HasAlpha( tex ) );
		GUI.EndGroup();
	}
}
