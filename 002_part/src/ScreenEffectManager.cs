/*
 * Registers cameras for screen effects and keeps one cached instance per global effect type.
 * AddScreenCamera tags a camera with a ScreenEffectBehaviour carrying a new id and maps that id to
 * a ScreenCamera. GetScreenCamera and OnPostRender find the ScreenCamera again through that id.
 * Update advances the effects of every registered camera, and OnChangeScene drops all
 * registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo;

public class ScreenEffectManager : Singleton<ScreenEffectManager> {
	/// <summary>
	/// Last id handed out; ids start at 1 and are not reset by OnChangeScene.
	/// </summary>
	int mScreenCameraIdSuite = 0;
	/// <summary>
	/// Lazily created global effects, indexed by the integer value of the enum.
	/// </summary>
	ScreenEffect[] mGlobalEffect;
	Dictionary<int, ScreenCamera> mScreenCameraList = new Dictionary<int, ScreenCamera>();

	public ScreenEffectManager()
	{
		mGlobalEffect = new ScreenEffect[3];
		for( int i = 0; i < 3; ++i)
			mGlobalEffect[i] = null;
	}
	
	// GlobalScreenEffect
	public virtual ScreenEffect ShowEffectInPlayerCamera(EGlobalScreenEffect type)
	{
		PlayerCamera mainCamera = CameraManager.Instance().GetPlayerCamera();
		if( mainCamera == null )
			return null;
		
		Camera unityCamera = mainCamera.GetCamera();
		if( unityCamera == null )
			return null;
		
		ScreenCamera camera = GetScreenCamera(unityCamera);
		if( camera == null )
			return null;
		
		ScreenEffect effect = GetGlobalEffect(type);
		// The same cached effect is added to a camera only once; showing it again returns the
		// existing instance.
		if( camera.ContainEffect(effect) == false)
			camera.AddEffect(effect);
		return effect;
	}
	
	public virtual void HideEffectInPlayerCamera(EGlobalScreenEffect type)
	{
		PlayerCamera mainCamera = CameraManager.Instance().GetPlayerCamera();
		if( mainCamera == null )
			return;
		
		Camera unityCamera = mainCamera.GetCamera();
		if( unityCamera == null )
			return;
		
		ScreenCamera camera = GetScreenCamera(unityCamera);
		if( camera == null )
			return;
		
		// Hiding calls Die on the cached effect and removes it from the camera; the effect stays
		// cached, and a later AddEffect revives it through Born.
		camera.DelEffect(GetGlobalEffect(type));
	}
	
	void CreateGlobalEffect(EGlobalScreenEffect type)
	{
		switch(type)
		{
			case EGlobalScreenEffect.WindLine:
				mGlobalEffect[(int)type] = new SEWindLine();
				break;
			case EGlobalScreenEffect.ReverseIcon:
				mGlobalEffect[(int)type] = new SEReverseIcon();
				break;
			case EGlobalScreenEffect.SmallMapBg:
				mGlobalEffect[(int)type] = new SESmallMapBg();
				break;
			default:
				Debug.LogError("Can't find type: " + type);
				break;
		}
	}
	
	/// <summary>
	/// Dropping the cached instance makes the next GetGlobalEffect build a new one.
	/// </summary>
	public virtual void ClearGlobalEffect(EGlobalScreenEffect type)
	{
		mGlobalEffect[(int)type] = null;
	}
	
	public virtual ScreenEffect GetGlobalEffect(EGlobalScreenEffect type)
	{
		if(mGlobalEffect[(int)type] == null)
		{
			CreateGlobalEffect(type);
			if(mGlobalEffect[(int) type] == null)
				Debug.LogError("can't find Global effect! " + type);
		}
		return mGlobalEffect[(int)type];
	}
	
	//=========================================================================
	// Camera.
	//=========================================================================
	int GenerateObjectId()
	{
		mScreenCameraIdSuite++;
		return mScreenCameraIdSuite;
	}
	
	public virtual ScreenCamera AddScreenCamera(Camera camera)
	{
		if( camera == null )
			return null;
		
		int id = GenerateObjectId();
        if (mScreenCameraList.ContainsKey(id))
        {
            Debug.Log("ScreenEffectManager: ID overflow!!");
            return null;
        }
		
		// An existing behaviour is reused and given the new id, so the camera's earlier id no
		// longer leads to this ScreenCamera.
		ScreenEffectBehaviour behaviour = camera.gameObject.GetComponent<ScreenEffectBehaviour>();
		if(behaviour == null)
			behaviour = camera.gameObject.AddComponent<ScreenEffectBehaviour>();
		
		ScreenCamera screenCamera = new ScreenCamera(camera, behaviour);
		behaviour.Initialize(id, screenCamera);
		mScreenCameraList[id] = (screenCamera);
		
		return screenCamera;
	}
	
	public virtual ScreenCamera GetScreenCamera(Camera camera)
	{
		if(camera == null)
			return null;
		
		ScreenEffectBehaviour behaviour = camera.gameObject.GetComponent<ScreenEffectBehaviour>();
		if(behaviour == null)
			return null;
		
		if(mScreenCameraList.ContainsKey(behaviour.GetID()) == false)
			return null;
		
		return mScreenCameraList[behaviour.GetID()];
	}
	
	public virtual void OnChangeScene()
	{
		// Cameras that still carry a behaviour now map to nothing, so GetScreenCamera returns null
		// for them until AddScreenCamera registers them again.
		mScreenCameraList.Clear();
	}
	
	public virtual void OnPostRender(int id, Camera camera)
	{
		if(camera == null)
			return;
		
		if(mScreenCameraList.ContainsKey(id) == false)
			return;
		
		ScreenCamera screenCamera = mScreenCameraList[id];
		
		screenCamera.DoRender();
	}
	
	public virtual void Update(float deltaTime)
	{
        foreach(KeyValuePair<int, ScreenCamera> kvp in mScreenCameraList)
        {
			if(kvp.Value == null)
				continue;
			
			kvp.Value.DoUpdate(deltaTime);
        }
	}
}
