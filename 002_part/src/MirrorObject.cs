using UnityEngine;

/// <summary>
/// A mirror plane of the scene (found by its path) and the reflection camera that renders what it
/// reflects into a texture of rtSize pixels a side.
/// </summary>
public class MirrorObject
{
    private MirrorBehaviour mBehaviour;
    private Camera mReflectionCamera;
    private RenderTexture mRenderTexture;

    /// <summary>
    /// Returns null when the scene has no object at the path.
    /// </summary>
    public static MirrorObject CreateMirrorObject(int rtSize, string mirrorObjectPath)
    {
        // GameObject.Find sees only active objects, so an inactive mirror counts as absent.
        GameObject obj = GameObject.Find(mirrorObjectPath);
        if (!obj)
        {
            DebugLog.Error("Can't find mirror object: " + mirrorObjectPath);
            return null;
        }

        MirrorObject mirror = new MirrorObject();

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
        // 16-bit depth buffer; rtSize is used for both sides, so 512 gives a 512x512 texture.
        mirror.mRenderTexture = new RenderTexture(rtSize, rtSize, 16);
        return mirror;
    }

    /// <summary>
    /// Puts the mirror plane on the layer; the reflection camera leaves that layer out.
    /// </summary>
    public void SetObjectLayer(int layer)
    {
        if (mBehaviour)
            mBehaviour.gameObject.layer = layer;
    }

    public void Release()
    {
        // Destroying the camera's GameObject removes the camera with it; on the plane only the
        // behaviour is removed, and the plane stays in the scene.
        if (mReflectionCamera)
            Object.Destroy(mReflectionCamera.gameObject);
        if (mBehaviour)
            Object.Destroy(mBehaviour);
        if (mRenderTexture)
            Object.Destroy(mRenderTexture);
        // Destroy takes effect only at the end of the frame. Clearing the fields makes later calls
        // in the same frame return early, and a second Release does nothing.
        mReflectionCamera = null;
        mBehaviour = null;
        mRenderTexture = null;
    }

    /// <summary>
    /// First visible frame: the reflection camera renders into the texture that the plane's material
    /// shows as "_ReflectionTex", leaving out the plane's own layer.
    /// </summary>
    public void SetCamera(Renderer renderer, float clipPlaneOffset)
    {
        if (!mReflectionCamera)
            return;
        mReflectionCamera.targetTexture = mRenderTexture;
        // Every layer but the plane's own, so the mirror does not reflect itself. Example: layer 4
        // gives a mask with only bit 4 cleared.
        mReflectionCamera.cullingMask = ~(1 << renderer.gameObject.layer);
        // sharedMaterial: every renderer using this material shows this mirror's texture.
        renderer.sharedMaterial.SetTexture("_ReflectionTex", mRenderTexture);
    }

    /// <summary>
    /// Each frame the plane is seen: the reflection camera, placed clipPlaneOffset above the plane,
    /// renders the reflection into the texture.
    /// </summary>
    public void OnWillRenderObject(Renderer renderer, Transform transform, float clipPlaneOffset)
    {
        if (!mReflectionCamera)
            return;
        // A root object: its local position is its world position.
        mReflectionCamera.transform.localPosition = transform.position + transform.up * clipPlaneOffset;
        // Render draws once, at this moment, even though the camera is disabled.
        mReflectionCamera.Render();
    }
}
