using UnityEngine;

/// <summary>
/// The camera that shows the player's race; screen effects are drawn over it.
/// </summary>
public class PlayerCamera
{
    private Camera mCamera;

    /// <summary>
    /// Wraps a camera made elsewhere; this class never destroys it.
    /// </summary>
    public PlayerCamera(Camera camera)
    {
        mCamera = camera;
    }

    public Camera GetCamera()
    {
        return mCamera;
    }
}
