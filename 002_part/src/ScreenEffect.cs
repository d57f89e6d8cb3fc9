/*
 * Base class for a timed or permanent screen effect. UpdateAll drives its lifecycle, calling
 * Activate lazily, DoUpdate on each tick and Deactivate once it dies, while DoRender draws only
 * while the effect is alive.
 */
using UnityEngine;
using System;

public enum EScreenEffectLife
{
	Alway = 0,
	LimitTime
}

[Serializable]
public class ScreenEffect
{
    protected EScreenEffectLife mLifeType;
    protected float mLifeTime;
    protected float mPassLifeTime;
    protected bool mIsLive;
	protected bool mIsAutoDelete;
    protected bool mIsStarted;
    protected UnityRenderer mRenderer;
	
	public ScreenEffect()
	{
		mLifeType = EScreenEffectLife.Alway;
		mIsLive = true;
		mIsAutoDelete = true;
        mRenderer = new UnityRenderer();
	}
	
	protected virtual UnityRenderer GetRenderer()
	{
		return mRenderer;
	}
	
	public virtual void UpdateAll(float deltaTime)
	{
		if( IsLive() == false )
			return;
		
		// Activation waits for the first live update, so a new or revived effect starts on its
		// next tick.
		if( mIsStarted == false )
		{
			Activate();
			mIsStarted = true;
		}
		
		// Example: a 2 s lifetime with 0.5 s steps dies on the fourth update, and DoUpdate still
		// runs that tick before Deactivate. Without SetLifeTime the lifetime is 0, so the effect
		// dies on its first update.
		if( mLifeType == EScreenEffectLife.LimitTime )
		{
			mPassLifeTime += deltaTime;
			
			if( mPassLifeTime >= mLifeTime )
                mIsLive = false;
		}
		
		DoUpdate(deltaTime);
		
		if( mIsLive == false )
			Deactivate();
	}
	
	protected virtual void Activate()
	{
	}
	
	protected virtual void Deactivate()
	{
	}

    protected virtual void DoUpdate(float deltaTime)
	{
	}
	
	public virtual void DoRender()
	{
		if( IsLive() == false )
			return;
		
		if(mRenderer != null)
			mRenderer.DoRender();
	}
	
	public virtual bool IsLive()
	{
		return mIsLive;
	}
	
	/// <summary>
	/// A revived effect lives its full time again and activates on its next update.
	/// </summary>
	public virtual void Born()
	{
		if( mIsLive == false )
		{
			mIsLive = true;
			mIsStarted = false;
			ResetPassTime();
		}
	}
	
	public virtual void Die()
	{
		// Only a live effect is deactivated, so repeated Die calls run Deactivate once.
		if( mIsLive == true )
		{
			mIsLive = false;
			Deactivate();
		}
	}

	public virtual bool IsAutoDelete()
	{
		return mIsAutoDelete;
	}

	public virtual void SetAutoDelete(bool autoDel)
	{
		mIsAutoDelete = autoDel;
	}

	public virtual void SetLifeType(EScreenEffectLife type)
	{
		mLifeType = type;
	}

	public virtual void SetLifeTime(float time)
	{
		mLifeTime = time;
	}

	public virtual void ResetPassTime()
	{
		mPassLifeTime = 0;
	}
}
