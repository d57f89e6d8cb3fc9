/*
 * Persistent singleton component that boots the game and then drives it every frame. On first
 * enable it runs Init once, which sets screen and quality options, initializes the manager
 * singletons in a fixed order and then starts the root loader; after that it runs per-scene setup.
 * Later scene loads repeat only that per-scene setup. Each scene gets a non-persistent listener
 * object, and its destruction calls back into OnAfterSceneDestroy. Update, FixedUpdate and
 * LateUpdate tick the managers with a clamped delta and switch to pause paths when Time.deltaTime
 * is zero; input is read first in Update and reset at the end of LateUpdate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class HotBloodRacing : MonoBehaviour {

	#region Enum Type
	
	public enum EPLATFORM_TYPE
	{
		GooglePlay = 0,
		SelfTest,
	}
	
	#endregion
	
	#region Member Variables
	
	/// <summary>
	/// The one registered instance, set in Awake and cleared in OnDestroy only by that same
	/// instance.
	/// </summary>
	static HotBloodRacing mInstance_ = null;		
	/// <summary>
	/// Name of the root-level scene object whose LoaderBase component Init starts.
	/// </summary>
	const string MAIN_ENTRY_NAME = "MainMenuLoader"; // For debug.
	const string DUMMY_LISTEN_NAME = "HotBloodRacingDummyListen";
	
	private GameObject mDummyListenObj = null;
	
	public bool MainThreadMonitor = false;
	private float mHeartBeatTime = 0f;
	
	public EPLATFORM_TYPE mPlatformType = EPLATFORM_TYPE.GooglePlay; 

	public bool IsDebug = false;
	public bool ShowFPS = true;

	public CarPhy.EUPDATE_CUBE_MAP_TYPE mRealTimeFresh = CarPhy.EUPDATE_CUBE_MAP_TYPE.STATIC;

	public string mIMSI = string.Empty;

	/// <summary>
	/// Set at the end of Init so that a later OnEnable skips the full startup.
	/// </summary>
	private bool mInited = false;

	readonly int GC_COLLECTION_INTERVAL = 300;

	private float mTimePass;

	#endregion
	
	#region Public Function
	
	/// <summary>
	/// Returns the registered instance and logs an error when there is none, still returning null;
	/// callers that may run without it check IsLoadInstance first.
	/// </summary>
	public static HotBloodRacing Instance()
	{
		if (mInstance_ == null)
		{
			Debug.LogError("HotBloodRacing not be create!!!");
		}
		return mInstance_;
	}
	
	public static void DeleteInstance()
	{
		if (mInstance_ != null)
		{
			Destroy(mInstance_);
			mInstance_ = null;
		}
	}
	
	public static bool IsLoadInstance()
	{
		return (mInstance_ != null);
	}
	
	/// <summary>
	/// Called from Init. The sleep timeout written here is later replaced by Start, which runs
	/// after OnEnable and sets NeverSleep.
	/// </summary>
	public virtual void GameSetting()
	{
		int timeout = 0;
		
		ScreenHelper.InitScreen();
		
		// Make the game run as fast as possible
		Application.targetFrameRate = 60;
		
		// Make sure the game will continue running even when the device sleeps
		Application.runInBackground = true;

		// Init video quility setting.
		QualitySettingManager.Instance().Detect();
		
		Screen.sleepTimeout = (int)timeout;
	}
	
	public virtual void Init()
	{
		if(mInited == true)
			return;

		// The seed is the millisecond part of the current time, a value from 0 to 999.
		UnityEngine.Random.seed = (int)DateTime.Now.Millisecond;
		
		// Game Setting.
		GameSetting();
		
		// camera setting.
		CameraManager.CreateMainCamera();
		
		// Check start time.
		PlayerInfoManager.Instance().UpdateEnterTimeCount();

		// DebugManager
		DebugManager.Instance().Initialize();
		
		// ObjectLoader.
		ObjectLoader.Initialize();

		// Init player setting norm.
		PlayerSetting.ReadConfig();

		UnityTexture.InitShader();
		
		IPManager.Instance();
		
		// Init touch manager.
		InputManager.Instance().Initialize();

		// 初始化UI管理
		UiManager.Instance().Initialize();
		
		// Init Config.
		ConfigManager.Instance().Initialize();

		// Init chest unit.
		ChestManager.Instance().Initialize();
		
		// Init PropManager
		PropManager.Instance().Initialize();
		
		SceneObjectManager.Instance().Initialize();

		// Init ItemManager
		ItemManger.Instance().Initialize();

		CareerManager.Instance();

		QuickMatchManager.Instance();

		// 初始化成就管理器
		AchievementManager.Instance().Initialize();

		//Init task manager.
		TaskManager.Instance().Initialize();

		GemCfgManager.Instance().Initialize();
		PrivilegeManager.Instance().Initialize();

		CharacterManager.Instance().Initialize();

		UiFramesCache.Instance().Initialize();

		UiActionManager.Instance().Initialize();

		ActionManager3D.Instance().Initialize();

		ShareManager.Instance().Initialize();

		GiftDispatcher.Instance().Initialize();
		
		GameImageManager.Instance().Initialize();
		
		PetManager.Instance().Initialize();

		ActivityManager.Instance().Initialize();

		PurchaseManager.Instance().Initialize();

		GarageManager.Instance().Initialize();

        MouthSignInManager.Instance().Initialize();

        FragmentManager.Instance().Initialize();		

		SDKManager.instance.Initialize();
	
		// The leading slash limits the search to a root object with this exact name; if that
		// object or its LoaderBase is absent, loading is skipped without error.
		GameObject cameraObj = GameObject.Find("/" + MAIN_ENTRY_NAME);
		
		if(cameraObj != null)
		{
			LoaderBase mainCameraLoader = cameraObj.GetComponent<LoaderBase>();
			
			if(mainCameraLoader != null)
				mainCameraLoader.Load();
		}
		
		mInited = true;
	}

	/// <summary>
	/// Per-scene setup, run from OnEnable for the first scene and from OnLevelWasLoaded for every
	/// later one.
	/// </summary>
	private void OnBeginScene()
	{
		// The listener object is not made persistent, so it is destroyed with the scene and its
		// OnDestroy triggers OnAfterSceneDestroy; each scene gets a new one.
		mDummyListenObj = new GameObject(DUMMY_LISTEN_NAME);
		mDummyListenObj.AddComponent<HotBloodRacingDummyListen>();

		ObjectLoader.PreLoadStatic();
		
		UiManager.Instance().LoadUiPageOnLoadScene();
		
		SoundManager.Instance().OnChangeSceneListener();

		BgMusicPlayerManager.Instance().OnChangeScene();

		EffectManager.Instance ().OnChangeScene();

		CarEffectManager.Instance().Clear();

		ScreenEffectManager.Instance().OnChangeScene();

		WeatherManager.Instance().EnterScene();

		GameCtrlManager.Instance().OnGameSceneLoaded();
	
		TagObjectManager.Instance().Initialize();
		
		ObjectPreCreator.Clear();

		InputManager.Instance().OnChangeScene();

		QualitySettingManager.Instance().UpdateTextureAnisoLevel();
	}
	
	public virtual void OnBeforeSceneDestroy()
	{
		SoundManager.Instance().OnBeforeSceneDestroy();

		TagObjectManager.Instance().Terminate();
		
		SceneObjectManager.Instance().Terminate();

		WeatherManager.Instance().ExitScene();

		MirrorManager.Instance().ClearList();
	}
	
	/// <summary>
	/// Reached when the per-scene listener object is destroyed, through DummyListenDestroyCallback.
	/// </summary>
	public virtual void OnAfterSceneDestroy()
	{
		GameCtrlManager.Instance().OnGameSceneDestroy();

		UiPageAnimationManager.Instance().OnBeforeSceneDestroy();

		UiManager.Instance().OnDestroyScene();
		
		TutorialMaskManager.Instance().ClearTutorialMask();
	}

	
	public virtual void DummyListenDestroyCallback()
	{
		OnAfterSceneDestroy();
	}

	public virtual void Awake()
	{
		// A second copy disables itself before destroying its whole GameObject, so its OnEnable
		// does not rerun Init and scene setup; the first instance stays registered.
		if( IsLoadInstance() )
		{
			this.enabled = false;
			
			DestroyImmediate(this.gameObject, true);
			
			return;
		}
		
		mInstance_ = this;
		
		// The instance survives scene loads, so later scenes reach it through OnLevelWasLoaded
		// rather than OnEnable.
		DontDestroyOnLoad( this );
	}
	
	public virtual void OnEnable()
	{
		GC.Collect();

		// Init
		// Can't be finished in Awake().
		Init();
		
		// Order here is one-time Init, then the time counter, then per-scene setup;
		// OnLevelWasLoaded repeats the same steps without Init.
		PlayerInfoManager.Instance().UpdateTotalTime();
		
		OnBeginScene();

		// 重新加载一次手指标.
		TutorialMaskManager.Instance().RenewTutorialMask();
	}
	
	public virtual void OnLevelWasLoaded (int level)
	{
		GC.Collect();
		
		PlayerInfoManager.Instance().UpdateTotalTime();
		
		OnBeginScene();

		// 重新加载一次手指标.
		TutorialMaskManager.Instance().RenewTutorialMask();
	}
	
	/// <summary>
	/// At most one time execute this method 
	/// </summary>
	public virtual void Start()
	{
		// Runs after OnEnable, so the NeverSleep timeout set here replaces the zero written during
		// Init.
		ScreenHelper.InitScreen();
		ScreenHelper.UpdateRotio();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public virtual void OnDestroy()
	{
		// Only the registered instance clears the static field, so destroying a rejected duplicate
		// leaves the live instance in place.
		if( IsLoadInstance() && Instance() == this )
		{
			mInstance_ = null;
		}
	}
	
	public virtual void Update()
	{	
		float deltaTime = Time.deltaTime;

		// A zero delta, as when the time scale is zero, switches to the pause path, which ticks
		// only input, UI, system, purchase and SDK managers.
		if(deltaTime == 0)
		{
			OnPauseUpdate();
			return;
		}
		
		// Clamps long frames: with a fixed step of 0.02 s, a 0.1 s frame advances the managers by
		// only 0.02 s.
		if (deltaTime > Time.fixedDeltaTime)
			deltaTime = Time.fixedDeltaTime;

		// Input is read before every other manager so that all of them see this frame's state.
		if(InputManager.IsLoadInstance())
		{
			// touch first.
			InputManager.Instance().GetInputState();
			InputManager.Instance().Update(deltaTime);	
		}
		
		NetworkManager.Instance().Update(deltaTime);

		UiPageAnimationManager.Instance().Update(deltaTime);

		UiManager.Instance().Update(deltaTime);
		
		EffectManager.Instance().Update(deltaTime);

		ScreenEffectManager.Instance().Update(deltaTime);

		GameCtrlManager.Instance().Update(deltaTime);
		
		PropManager.Instance().Update(deltaTime);

		SystemCaller.Instance().Update(deltaTime);

		ZoneObjectManager.Instance().Update(deltaTime);

		TagObjectManager.Instance().Update(deltaTime);

		WeatherManager.Instance().Update(deltaTime);
		
		CarEffectManager.Instance().Update(deltaTime);
		
		PurchaseManager.Instance().Update();

		TaskManager.Instance().Update(deltaTime);
		
		RaidManager.Instance().Update(deltaTime);

		UiActionManager.Instance().Update(deltaTime);

		ActionManager3D.Instance().Update(deltaTime);
      
		EventFreezer.Instance().TickFreezeEvent(deltaTime);

		ActivityManager.Instance().Tick(deltaTime);

		PetManager.Instance().Tick(deltaTime);

		SDKManager.instance.Update(deltaTime);

		LogicGooglePlay.instance.Update(deltaTime);
	}

	private void OnPauseUpdate()
	{
		// The pause delta comes from GameCtrlManager because Time.deltaTime is zero here; UI
		// actions use unscaled time instead.
		float deltaTime = GameCtrlManager.Instance().BeginPauseUpdate();
		
		// touch first.
		if(InputManager.IsLoadInstance())
		{
			InputManager.Instance().GetInputState();
			InputManager.Instance().Update(deltaTime);	
		}

		UiManager.Instance().Update(deltaTime);
		UiPageAnimationManager.Instance().Update(deltaTime);
		
		SystemCaller.Instance().Update(deltaTime);

        PurchaseManager.Instance().Update();

		UiActionManager.Instance().UpdatePause(Time.unscaledDeltaTime);

		SDKManager.instance.Update(deltaTime);

		LogicGooglePlay.instance.Update(deltaTime);
	}

	public virtual void FixedUpdate()
	{
		float deltaTime = Time.deltaTime;

		if(deltaTime == 0 )
			return;

		GameCtrlManager.Instance().FixedUpdate(deltaTime);
	}
	
	public virtual void LateUpdate()
	{
		float deltaTime = Time.deltaTime;

		if(deltaTime == 0)
		{
			OnPauseLateUpdate();
			return;
		}
		
		if (deltaTime > Time.fixedDeltaTime)
			deltaTime = Time.fixedDeltaTime;
		
		GameCtrlManager.Instance().LateUpdate(deltaTime);
		
		// This runs after every Update, so input state is cleared only once all managers have used
		// it.
		if (InputManager.IsLoadInstance ())
			InputManager.Instance().ResetInputState();
	}

	private void OnPauseLateUpdate()
	{
		float deltaTime = GameCtrlManager.Instance().BeginPauseLateUpdate();
        
		if (InputManager.IsLoadInstance ())
			InputManager.Instance().ResetInputState();

		// 强制刷新下相机.
		CameraManager.Instance().Update(0f);

		// While paused, the camera is refreshed with a zero step, and the shadow is moved only
		// when both the host player and its craft exist.
		if (PlayerManager.Instance().GetHostPlayer() != null && ((Player)PlayerManager.Instance().GetHostPlayer()).GetPlayerCraft() != null)
			((Player)PlayerManager.Instance().GetHostPlayer()).GetPlayerCraft().UpdateShadowPos();
	}

	public virtual void OnGUI()
	{
	}
	
	public virtual void OnApplicationQuit()
	{
	}
	
	/// <summary>
	/// Unloads assets that are no longer referenced and asks NetworkManager to close its sockets.
	/// </summary>
	public virtual void ClearupOnQuit()
	{
		Resources.UnloadUnusedAssets();

		NetworkManager.Instance().CloseAllSocket();

		DebugLog.Log("Clear all");
	}	
	
	/// <summary>
	/// Builds a report with a timestamp, name, status and stack trace, adds thread details only
	/// when the event carries a Thread, and logs it as an error.
	/// </summary>
	public virtual void OnThreadMonitorEvent(object sender, ThreadMonitor.ThreadMonitorEvent args)
	{
		StringBuilder sbMsg = new StringBuilder();
		
		sbMsg.AppendLine(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
		sbMsg.AppendLine("ThreadMonitorEvent");
		
		sbMsg.AppendLine("Thread Name:" + args.Name);
		sbMsg.AppendLine("Thread Status:" + args.Status);
		
		System.Threading.Thread thread = args.Thread;
		
		if(thread != null)
		{
			sbMsg.AppendLine("Thread State:" + thread.ThreadState);
			sbMsg.AppendLine("Thread IsAlive:" + thread.IsAlive);
			sbMsg.AppendLine("Thread IsBackground:" + thread.IsBackground);
			sbMsg.AppendLine("Thread IsThreadPoolThread:" + thread.IsThreadPoolThread);
			sbMsg.AppendLine("Thread Priority:" + thread.Priority);
		}
		
		sbMsg.AppendLine("Thread Stack:" + args.StackTrace);
		
		Debug.LogError(sbMsg.ToString());
	}
	
	#endregion
	
}
