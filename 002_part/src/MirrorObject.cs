using UnityEngine;

/// <summary>
/// A mirror plane of the scene (found by its path) and the reflection camera that renders what it
/// reflects into a texture of rtSize pixels a side.
/// </summary>
public class MirrorObject
{
    private int mRTSize;
    private MirrorBehaviour mBehaviour;
    private Camera mReflectionCamera;
    private Renderer mRenderer;
    private float mClipPlaneOffset;
    private int mLayer;

    /// <summary>
    /// Returns null when the scene has no object at the path.
    /// </summary>
    public static MirrorObject CreateMirrorObject(int rtSize, string mirrorObjectPath)
    {
        GameObject obj = GameObject.Find(mirrorObjectPath);
        if (!obj)
        {
            DebugLog.Error("Can't find mirror object: " + mirrorObjectPath);
            return null;
        }

        MirrorObject mirror = new MirrorObject();
        mirror.mRTSize = rtSize;

        // The behaviour requires these two (the stand-in does not add required components).
        if (!obj.GetComponent<MeshFilter>())
            obj.AddComponent<MeshFilter>();
        if (!obj.GetComponent<MeshRenderer>())
            obj.AddComponent<MeshRenderer>();
        mirror.mBehaviour = obj.AddComponent<MirrorBehaviour>();
        mirror.mBehaviour.CreateMesh();
        mirror.mBehaviour.SetObject(mirror);

        // Disabled: it renders only when the mirror asks for it.
        GameObject cameraObj = new GameObject("MirrorCamera" + obj.name);
        mirror.mReflectionCamera = cameraObj.AddComponent<Camera>();
        mirror.mReflectionCamera.enabled = false;
        return mirror;
    }

    /// <summary>
    /// The layer of the mirror plane; the reflection camera leaves that layer out.
    /// </summary>
    public void SetObjectLayer(int layer)
    {
        mLayer = layer;
    }

    public void Release()
    {
        if (mReflectionCamera)
            Object.Destroy(mReflectionCamera.gameObject);
        if (mBehaviour)
            Object.Destroy(mBehaviour);
        mReflectionCamera = null;
        mBehaviour = null;
        mRenderer = null;
    }

    /// <summary>
    /// First visible frame: the reflection camera takes the plane it renders for.
    /// </summary>
    public void SetCamera(Renderer renderer, float clipPlaneOffset)
    {
        mRenderer = renderer;
        mClipPlaneOffset = clipPlaneOffset;
    }

    /// <summary>
    /// Each frame the plane is seen: the reflection camera renders the scene mirrored in the plane
    /// (clipped clipPlaneOffset above it) into the reflection texture.
    /// </summary>
    public void OnWillRenderObject(Renderer renderer, Transform transform, float clipPlaneOffset)
    {
        if (!mReflectionCamera)
            return;
        // Placing and rendering it needs Transform.position/up, Camera.targetTexture,
        // cullingMask (~(1 << mLayer)) and Render(), a RenderTexture of mRTSize set as the
        // material's "_ReflectionTex": not in the engine stand-in yet.
    }
}
