/*
 * Scene-bound component whose destruction tells the loaded HotBloodRacing instance that the scene
 * was torn down.
 */
using UnityEngine;

// 关卡里用于监听场景销毁的物体
public class HotBloodRacingDummyListen : MonoBehaviour
{      
    /// <summary>
    /// 场景销毁监听，提供给游戏构架做场景销毁处理
    /// </summary>
    public void OnDestroy()
    {
		if ( HotBloodRacing.IsLoadInstance() )
			HotBloodRacing.Instance().DummyListenDestroyCallback();
    }
}
