/*
 * Checks screen effects, mirrors and car effects as the game root's frames tick them. Each test
 * starts the root with StartGame, shows or registers an effect through its manager, runs frames at
 * 1/60 s each and then reads the manager's state. Time-limited effects are counted in those
 * frames, so 0.1 s is six frames. A mirror needs render textures on and a named plane in the
 * scene. It is released by its manager or by a match abort, and car effects end with a level load.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Screen effects over the player camera, mirrors and car effects, as the game root ticks them.
/// </summary>
public class EffectTests : GameTest
{
    // A paused frame (the root's OnPauseLateUpdate) refreshes the player camera too.
    private static void PausedFrame()
    {
        // Game time stands still while timeScale is zero, so this frame runs the pause path.
        // Restoring 1 afterwards lets later Frames calls advance game time again, which the
        // time-limited effects count on.
        Time.timeScale = 0f;
        Frames(1);
        Time.timeScale = 1f;
    }

    [Fact]
    public void GlobalEffect_ShownOnceInPlayerCamera_HiddenRemoved_SceneChangeClearsTheCameras()
    {
        StartGame();
        ScreenEffectManager manager = ScreenEffectManager.Instance();
        // Before any frame has run, the player camera has no screen camera, so nothing can be
        // shown yet.
        Assert.Null(manager.ShowEffectInPlayerCamera(EGlobalScreenEffect.WindLine));

        Frames(1);
        Camera camera = CameraManager.Instance().GetPlayerCamera().GetCamera();
        ScreenCamera screen = manager.GetScreenCamera(camera);
        ScreenEffect effect = manager.ShowEffectInPlayerCamera(EGlobalScreenEffect.WindLine);
        Assert.IsType<SEWindLine>(effect);
        // Showing an effect that is already shown returns the same instance, not a second copy.
        Assert.Same(effect, manager.ShowEffectInPlayerCamera(EGlobalScreenEffect.WindLine));
        Frames(3);
        Assert.True(effect.IsLive());

        // Hiding removes the effect from the screen camera's list and ends its life at once, with
        // no frame in between.
        manager.HideEffectInPlayerCamera(EGlobalScreenEffect.WindLine);
        Assert.False(screen.ContainEffect(effect));
        Assert.False(effect.IsLive());

        // A level load keeps the camera object but drops its screen camera, so showing fails until
        // a frame rebuilds it.
        Application.LoadLevel(1);
        Assert.True(camera);
        Assert.Null(manager.GetScreenCamera(camera));
        Assert.Null(manager.ShowEffectInPlayerCamera(EGlobalScreenEffect.WindLine));

        PausedFrame();
        // After the paused frame the manager returns the same effect object, listed in the rebuilt
        // screen camera and live again.
        Assert.Same(effect, manager.ShowEffectInPlayerCamera(EGlobalScreenEffect.WindLine));
        Assert.True(manager.GetScreenCamera(camera).ContainEffect(effect));
        Assert.True(effect.IsLive());
        Assert.Equal(0, Debug.errorCount);
    }

    /// <summary>
    /// With auto delete, a dead effect leaves the screen camera's list; without it, the effect
    /// stays listed but is no longer live.
    /// </summary>
    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void LimitedEffect_DiesAfterItsTime_LeavesTheCameraWhenAutoDeleted(bool autoDelete, bool staysListed)
    {
        StartGame();
        PausedFrame();
        ScreenEffect effect = ScreenEffectManager.Instance().ShowEffectInPlayerCamera(EGlobalScreenEffect.ReverseIcon);
        // A life of 0.1 s at 1/60 s a frame is six frames. After 3 frames (0.05 s) the effect
        // lives, and after 8 (about 0.133 s) it has died.
        effect.SetLifeType(EScreenEffectLife.LimitTime);
        effect.SetLifeTime(0.1f);
        effect.SetAutoDelete(autoDelete);

        Frames(3);
        Assert.True(effect.IsLive());
        Frames(5);

        Assert.False(effect.IsLive());
        ScreenCamera screen = ScreenEffectManager.Instance().GetScreenCamera(CameraManager.Instance().GetPlayerCamera().GetCamera());
        Assert.Equal(staysListed, screen.ContainEffect(effect));
    }

    [Fact]
    public void LimitedEffect_ShownAgain_LivesItsFullTimeAgain()
    {
        StartGame();
        PausedFrame();
        ScreenEffect effect = ScreenEffectManager.Instance().ShowEffectInPlayerCamera(EGlobalScreenEffect.ReverseIcon);
        effect.SetLifeType(EScreenEffectLife.LimitTime);
        effect.SetLifeTime(0.1f);
        Frames(8);
        Assert.False(effect.IsLive());

        // Showing the dead effect again returns the same object and restarts its clock. Three
        // frames later, 0.05 s into a fresh 0.1 s, it is live.
        Assert.Same(effect, ScreenEffectManager.Instance().ShowEffectInPlayerCamera(EGlobalScreenEffect.ReverseIcon));
        Frames(3);
        Assert.True(effect.IsLive());
    }

    [Fact]
    public void Mirror_RefusedWhenRenderTexturesAreOff()
    {
        // The quality level is saved before StartGame so it is already in place when the root
        // starts. At Middle, render textures and anisotropic filtering are both off, and the
        // mirror is refused.
        PlayerSettingsManager.Instance().SetInt("QualityLevel", (int)QualitySettingManager.EQualityLevel.Middle);
        StartGame();
        new GameObject("Water");

        Assert.False(QualitySettingManager.Instance().IsUseRenderTexture());
        Assert.Equal(AnisotropicFiltering.Disable, QualitySettings.anisotropicFiltering);
        Assert.Null(MirrorManager.Instance().CreateMirrorObject(256, "Water", 4));
        Assert.Null(GameObject.Find("MirrorCameraWater"));
    }

    [Fact]
    public void Mirror_MadeOnTheScenePlane_RendersItsReflection_ReleasedThroughTheManager()
    {
        StartGame();
        GameObject scene = new GameObject("Scene");
        // The scene sits at height 2, turned 90 degrees about x. The plane's local offset (0, 1,
        // 0) therefore lands at world (0, 2, 1), with the plane's up axis along world z.
        scene.transform.localPosition = new Vector3(0f, 2f, 0f);
        scene.transform.localRotation = new Quaternion(0.7071068f, 0f, 0f, 0.7071068f);
        GameObject plane = new GameObject("Water");
        plane.transform.parent = scene.transform;
        plane.transform.localPosition = new Vector3(0f, 1f, 0f);

        Assert.Null(MirrorManager.Instance().CreateMirrorObject(256, "NoSuchPlane", 4));
        MirrorObject mirror = MirrorManager.Instance().CreateMirrorObject(256, "Water", 4);
        Assert.NotNull(mirror);
        MirrorBehaviour behaviour = plane.GetComponent<MirrorBehaviour>();
        Assert.Same(mirror, behaviour.mMirrorObject);
        Assert.Equal("FX/Mirror", plane.GetComponent<MeshRenderer>().material.shader.name);
        Camera camera = GameObject.Find("MirrorCameraWater").GetComponent<Camera>();

        // Seen in a frame: the reflection camera renders from just over the (turned) plane into the material's texture.
        Frames(1);
        Assert.Equal(256, camera.targetTexture.width);
        // The texture takes the size passed as 256, and the culling mask leaves out layer 4, the
        // number passed last. The camera stands 0.02 out along the plane's normal, at z 1.02
        // against the plane's 1.
        Assert.Equal(~(1 << 4), camera.cullingMask);
        Assert.True(plane.GetComponent<MeshRenderer>().sharedMaterial.HasProperty("_ReflectionTex"));
        Vector3 at = camera.transform.localPosition;
        Assert.Equal(0.0, at.x, 4);
        Assert.Equal(2.0, at.y, 4);
        Assert.Equal(1.02, at.z, 4);

        // By the next frame the release has removed the behaviour, the mesh and the reflection
        // camera, while the plane object itself remains.
        MirrorManager.Instance().ReleaseObject(mirror);
        Frames(1);

        Assert.Null(plane.GetComponent<MirrorBehaviour>());
        Assert.Null(plane.GetComponent<MeshFilter>().mesh);
        Assert.Null(GameObject.Find("MirrorCameraWater"));
        Assert.True(plane);
    }

    [Fact]
    public void Mirror_ReleasedWhenTheMatchLeavesItsLevel()
    {
        StartGame();
        new GameObject("Water");
        MirrorManager.Instance().CreateMirrorObject(256, "Water", 4);
        Frames(1);
        RenderTexture texture = GameObject.Find("MirrorCameraWater").GetComponent<Camera>().targetTexture;

        // Aborting the match destroys the reflection camera's render texture within a frame, so
        // the Unity object compares false.
        Singleton<GameCtrlManager>.Instance().AbortMatch();
        Frames(1);

        Assert.False(texture);
    }

    [Fact]
    public void SpeedUpEffect_ShowsFadesInLivesItsTimeAndHides()
    {
        StartGame();
        GameObject native = new GameObject("SpeedUp");
        GameObject line = new GameObject("Line");
        line.transform.parent = native.transform;
        line.AddComponent<LineRenderer>().material = new Material(Shader.Find("Particles/Additive"));
        // The effect is built by hand: its native object holds a child LineRenderer, and the
        // effect fades the alpha of that material's _Color.
        SpeedUpEffect effect = new SpeedUpEffect();
        effect.SetNative(native);
        effect.SetShow(false);
        EffectUnit unit = new EffectUnit { mEffectType = (int)ECAR_EFFECT_TYPE.SpeedUp, mEffects = new CarEffect[] { effect } };
        CarEffectManager.Instance().AddCarEffect(new CarEffectUnit { mUnits = new EffectUnit[] { unit } });
        Material material = line.GetComponent<LineRenderer>().material;

        // A life of 0.5 s is 30 frames. Alpha starts at 0 on Play, is part way up after 6 frames
        // and higher after 12. After 37 frames the effect is hidden, its native object is inactive
        // and alpha is left at 1.
        unit.UpdateEffectTime(0.5f);
        unit.Play();
        Assert.True(effect.IsShow());
        Assert.Equal(0f, material.GetColor("_Color").a);

        Frames(6);
        float alpha = material.GetColor("_Color").a;
        Assert.InRange(alpha, 0.01f, 0.99f);
        Frames(6);
        Assert.True(material.GetColor("_Color").a > alpha);

        Frames(25);
        Assert.False(effect.IsShow());
        Assert.False(native.active);
        Assert.Equal(1f, material.GetColor("_Color").a);
    }

    [Fact]
    public void CarEffects_EndWithTheScene()
    {
        StartGame();
        GameObject car = new GameObject("Car");
        GameObject native = new GameObject("SmallJet");
        CarEffect effect = new CarEffect();
        effect.SetNative(native);
        effect.AttachTo(car.transform);
        EffectUnit unit = new EffectUnit { mEffectType = (int)ECAR_EFFECT_TYPE.SmallJet, mEffects = new CarEffect[] { effect } };
        CarEffectManager.Instance().AddCarEffect(new CarEffectUnit { mUnits = new EffectUnit[] { unit } });
        // A 10 s life keeps the effect running when the level loads, so only the scene change can
        // end it.
        unit.UpdateEffectTime(10f);
        unit.Play();

        Application.LoadLevel(1);
        Frames(2);

        Assert.Null(unit.mEffects);
        Assert.Equal(0, Debug.errorCount);
    }

    [Fact]
    public void MeshCreaterPlane_HasFourVerticesAndTwoTriangles()
    {
        // Four corners share six indices, which make two triangles of three, and each index names
        // one of vertices 0 to 3.
        Mesh plane = MeshCreater.CreatePlane();

        Assert.Equal(4, plane.vertices.Length);
        Assert.Equal(4, plane.uv.Length);
        Assert.Equal(6, plane.triangles.Length);
        Assert.All(plane.triangles, i => Assert.InRange(i, 0, 3));
    }
}
