/*
 * Box that swaps its own texture to one of six rank images according to the rank it is given.
 */
using UnityEngine;
using System;

[Serializable]
public class UiRankNumber : UiBox
{
#region	Data
	public Texture2D	mRank1;
	public Texture2D	mRank2;
	public Texture2D	mRank3;
	public Texture2D	mRank4;
	public Texture2D	mRank5;
	public Texture2D	mRank6;
	private int			mCurRank;
#endregion

#region	method
	/// <summary>
	/// Ranks 1 to 6 map to mRank1 through mRank6. Any other value, such as 0 or 7, clears the
	/// texture by passing null. The rank is stored in both cases.
	/// </summary>
	public virtual void	SetCurRank( int rank )
	{	
		mCurRank = rank;
		switch( mCurRank ){
			case 1: this.SetTexture( mRank1 ); break;
			case 2: this.SetTexture( mRank2 ); break;
			case 3: this.SetTexture( mRank3 ); break;
			case 4: this.SetTexture( mRank4 ); break;
			case 5: this.SetTexture( mRank5 ); break;
			case 6: this.SetTexture( mRank6 ); break;
			default:this.SetTexture( null ); break;
		}
	}
#endregion
}
