using UnityEngine;

/// <summary>
/// Draws one mesh with one material, from the post-render of the camera that holds the effect.
/// </summary>
public class UnityRenderer
{
    private Mesh mMesh;
    private Material mMaterial;

    /// <summary>
    /// A plane with the texture at texturePath, drawn with the named shader.
    /// </summary>
    public void Create(string shaderName, string texturePath)
    {
        mMaterial = new Material(Shader.Find(shaderName));
        // DontSave keeps the material out of the scene's saving and unloading.
        mMaterial.hideFlags = HideFlags.DontSave;
        mMaterial.SetTexture("_MainTex", ObjectLoader.LoadTexture2D(texturePath));
        mMesh = MeshCreater.CreatePlane();
    }

    public void DoRender()
    {
        // Unity objects test false before Create or once destroyed; then nothing is drawn.
        if (!mMesh || !mMaterial)
            return;

        // DrawMeshNow draws with the pass set just before, so SetPass must come first.
        mMaterial.SetPass(0);
        Graphics.DrawMeshNow(mMesh, Vector3.zero, Quaternion.identity);
    }
}
