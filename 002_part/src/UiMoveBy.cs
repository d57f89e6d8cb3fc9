using UnityEngine;

public class UiMoveBy : UiIntervalAction
{
    public static UiMoveBy Create(float duration, Vector2 delta) { return default; }
}
