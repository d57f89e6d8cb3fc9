/*
 * Camera component that, after its camera renders, asks ScreenEffectManager to draw the effects
 * registered under its id.
 */
using UnityEngine;

public class ScreenEffectBehaviour : MonoBehaviour
{
	private int mId;
	private Camera mThisCamera;
	private ScreenCamera mScreenCamera;
	
	public virtual void Initialize(int id, ScreenCamera camera)
	{
		mId = id;
		mThisCamera = GetComponent<Camera>();
		mScreenCamera = camera;
	}
	
	public virtual void OnPostRender()
	{
		ScreenEffectManager.Instance().OnPostRender(mId, mThisCamera);
	}
	
	public virtual int GetID()
	{
		return mId;
	}
}
