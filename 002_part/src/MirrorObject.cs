using UnityEngine;

public class MirrorObject
{
    public static MirrorObject CreateMirrorObject(int rtSize, string mirrorObjectPath) { return default; }
    public void SetObjectLayer(int layer) { }
    public void Release() { }
    public void SetCamera(Renderer renderer, float clipPlaneOffset) { }
    public void OnWillRenderObject(Renderer renderer, Transform transform, float clipPlaneOffset) { }
}
