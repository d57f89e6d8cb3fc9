using UnityEngine;

public class PlayerCamera
{
    public Camera GetCamera() { return default; }
}
