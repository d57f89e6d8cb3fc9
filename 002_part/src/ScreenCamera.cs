/*
 * Holds the screen effects of one camera: it updates each effect per tick, renders them after the
 * camera draws, and drops finished auto-delete effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boo;

public class ScreenCamera {
	private Camera mCamera;
	private ScreenEffectBehaviour mBehaviour;
	private List<ScreenEffect> mEffectList;

	public ScreenCamera(Camera camera, ScreenEffectBehaviour behaviour)
    {
		mEffectList = new List<ScreenEffect>();
		mCamera = camera;
		mBehaviour = behaviour;
    }
	
	public virtual void DoRender()
	{
		foreach(ScreenEffect effect in mEffectList)
		{
			effect.DoRender();
		}
	}

    public virtual void DoUpdate(float deltaTime)
    {
		bool autoDelete = false;
		
        foreach(ScreenEffect effect in mEffectList)
        {
            effect.UpdateAll(deltaTime);
			
			if(autoDelete == false && effect.IsLive() == false && effect.IsAutoDelete() == true)
				autoDelete = true;
        }
		
		// Removal waits until after the loop because the list cannot change during foreach; dead
		// effects without auto-delete stay in the list but no longer update or render.
		if(autoDelete == true)
			mEffectList.RemoveAll(AutoDeleteFinishEffect);
    }
	
	public virtual void AddEffect(ScreenEffect eff)
	{
		// Born revives a reused dead effect so that it restarts its lifetime.
		eff.Born();
		mEffectList.Add(eff);
	}
	
	public virtual void DelEffect(ScreenEffect eff)
	{
		eff.Die();
		mEffectList.Remove(eff);
	}
	
	public virtual bool ContainEffect(ScreenEffect eff)
	{
		return mEffectList.Contains(eff);
	}
	
	private bool AutoDeleteFinishEffect(ScreenEffect eff)
	{
		return eff.IsLive() == false && eff.IsAutoDelete() == true;
	}
}
