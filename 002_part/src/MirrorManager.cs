/*
 * Singleton that creates MirrorObject instances and keeps a list of them, so each can be released
 * individually or all at once through ClearList.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MirrorManager : Singleton<MirrorManager> {

    private List<MirrorObject> mMirrorObjectList;
    

    public MirrorManager()
    {
        mMirrorObjectList = new List<MirrorObject>();
    }

    public virtual MirrorObject CreateMirrorObject(int rtSize, string mirrorObjectPath, int layer)
    {
        // When render textures are off in the quality settings, no mirror is made and callers get
        // null.
        if (!QualitySettingManager.Instance().IsUseRenderTexture())
            return null;

        MirrorObject mirrorObj = MirrorObject.CreateMirrorObject(rtSize, mirrorObjectPath);
        if (mirrorObj != null)
        {
            mirrorObj.SetObjectLayer(layer);
            mMirrorObjectList.Add(mirrorObj);
        }
        
        return mirrorObj;
    }

    public virtual void ReleaseObject(MirrorObject obj)
    {
        // Objects this manager did not create, or has already released, are ignored.
        if (mMirrorObjectList.Contains(obj))
        {            
            obj.Release();
            mMirrorObjectList.Remove(obj);
        }
    }

    public virtual void ClearList()
    {
        for (int i = 0; i < mMirrorObjectList.Count; ++i)
        {
            mMirrorObjectList[i].Release();
        }

        mMirrorObjectList.Clear();
    }
}
