using UnityEngine;

public class UiMoveTo : UiIntervalAction
{
    public static UiMoveTo Create(float duration, Vector2 position) { return default; }
}
