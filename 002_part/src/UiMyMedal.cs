/*
 * Medal widget with a background box, a cup box and a time counter. The copy constructor builds
 * new instances of each part, and CreateChild registers them. SetTime forwards to the counter,
 * while SetCup and DoButtonAction do nothing here.
 */
using UnityEngine;
using System;

[Serializable]
public class UiMyMedal : UiControl
{
    public UiBox mBg;
    public UiBox mCup;
    public UiTimeCount mTime;

    public UiMyMedal() : base() {}
    
    /// <summary>
    /// Each part is a new object built from the source's part, so the copy does not share these
    /// widget instances with the source.
    /// </summary>
    public UiMyMedal(UiMyMedal other) : base(other)
    {
        mBg = new UiBox(other.mBg);
        mCup = new UiBox(other.mCup);
        mTime = new UiTimeCount(other.mTime);
    }

    public override void CreateChild()
    {
        this.AddChild(mBg);
        this.AddChild(mCup);
        this.AddChild(mTime);
    }

    public virtual void SetCup( int cupType ) {}
    public virtual void SetTime( float time ) { mTime.SetTime( time ); }
    
    public virtual void  DoButtonAction( UiControl button ) {}
}
