/*
 * Records the screen size at initialization and derives the aspect ratio from it.
 */
using UnityEngine;

using Boo.Lang;

[System.Serializable]
public class ScreenHelper {

	#region Private Member

	// 横屏最大高度为 720
	private const float MAX_SCREEN_HEIGHT = 720;
	
	#endregion
	
	#region Public Member

	// 初始化之前的尺寸（会收到软件盘挤压）
	public static float mDefaultScreenWidth = 0f;
	public static float mDefaultScreenHeight = 0f;

	#endregion

	#region Public Interface

	public static void InitScreen()
	{
		int timeout = 0;

		// The size is captured on each call, so it reflects the screen as it was when InitScreen
		// last ran.
		mDefaultScreenWidth = Screen.width;
		mDefaultScreenHeight = Screen.height;

		Screen.sleepTimeout = (int)timeout;

		Debug.Log("Debug ScreenSize " + mDefaultScreenWidth + " " + mDefaultScreenHeight);
		
		// 设置分辨率
		SetResolution();
	}

	public static void UpdateRotio()
	{
		float widRotio =  GetFloat((int)mDefaultScreenWidth);
		float heiRotio = GetFloat((int)mDefaultScreenHeight);
		// Example: a recorded screen of 1280 by 720 gives a ratio of 1280 / 720, about 1.78.
		GameParam.mCurrentRotio = widRotio / heiRotio;
	}

	public static void SetResolution()
	{
	}
	
	#endregion

	public static float GetFloat( int val )
    {
        return (float)val;
    }
}
