using UnityEngine;
using CGUnity;

//---------------------------------------------------------
//商店通用设置，这个是放到project的settings目录下的，所以需要进行替换
//---------------------------------------------------------
public class BaseSettings : ScriptableObject 
{
	public BaseSettings() 
	{
		
	}
	
	public static T InstanceOf<T>(string assetName, string settingPath, string extension) where T : BaseSettings
	{
		T asset = Resources.Load("SDKSettings/" + assetName) as T;
		if (null == asset) 
		{
			asset = CreateInstance<T>();
		}

	    return asset;
    }

    protected static void DirtyEditor(BaseSettings instance)
    {
#if UNITY_EDITOR
        if (!instance)
        {
            return;
        }
        UnityEditor.EditorUtility.SetDirty(instance);
#endif
    }
}
