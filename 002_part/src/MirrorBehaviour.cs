/*
 * Turns this object into a mirror surface. CreateMesh gives it the quad from MeshCreater and a new
 * FX/Mirror material, and each time Unity is about to render the object, the assigned MirrorObject
 * does the reflection work. SetObject must supply that MirrorObject first; until then the render
 * hook does nothing. OnDestroy frees the mesh and material made here.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MirrorBehaviour : MonoBehaviour
{
    public MirrorObject mMirrorObject;
    public float mClipPlaneOffset = 0.02f;
    public Texture2D mTexture2D;


    /// <summary>
    /// Set while MirrorObject.OnWillRenderObject runs, so a nested call during that render returns
    /// at once.
    /// </summary>
    bool mBeingRender ;
    MeshFilter mFilter;
    MeshRenderer mRenderer;

    /// <summary>
    /// Makes MirrorObject.SetCamera run only on the first render, not every frame.
    /// </summary>
    private bool mSetMirrorPos;
    
    public virtual void CreateMesh()
    {
        MeshFilter filter = this.gameObject.GetComponent<MeshFilter>() as MeshFilter;

        if (!filter)
        {
            DebugLog.Error("Missing Mirror Filter");
            return;
        }

        // The mesh is assigned before the renderer check, so a missing renderer still leaves the
        // plane in place.
        filter.mesh = MeshCreater.CreatePlane();
        mFilter = filter;
        MeshRenderer render = this.gameObject.GetComponent<MeshRenderer>() as MeshRenderer;
        if (!render)
        {
            DebugLog.Error("Missing Mirror Renderer");
            return;
        }
        
        Material material = new Material(Shader.Find("FX/Mirror"));
        material.hideFlags = HideFlags.DontSave;
        // Replaces any texture set in the inspector with the one loaded here.
        mTexture2D = ObjectLoader.LoadTexture2D("Mirror/Tex");
        if (material.HasProperty("_MainTex"))
        {
            material.SetTexture("_MainTex", mTexture2D);
        }
        render.material = material;
        mRenderer = render;
        


    }
    
    public virtual void OnDestroy()
    {
        if (mFilter)
        {
            mFilter.mesh.Clear();
            Destroy(mFilter.mesh);
            mFilter.mesh = null;
        }
        // The material made for this mirror goes with it.
        if (mRenderer)
            Destroy(mRenderer.sharedMaterial);
    }
    
    public virtual void SetObject(MirrorObject @object)
    {
        mMirrorObject = @object;
    }
    
    public virtual void OnWillRenderObject()
    {
        if(!this.enabled || !this.renderer || !this.renderer.sharedMaterial || !this.renderer.enabled || mMirrorObject == null)
            return;

        if (mBeingRender)
            return;

        mBeingRender = true;

        if(!mSetMirrorPos)
        {
            mMirrorObject.SetCamera(this.renderer, mClipPlaneOffset);
            mSetMirrorPos = true;
        }

        mMirrorObject.OnWillRenderObject(this.renderer, this.transform, mClipPlaneOffset);
        mBeingRender = false;

        
    }
}
