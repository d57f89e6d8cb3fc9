using UnityEngine;

public class UiRenderState
{
    public EventType GetCurEvent() { return default; }
}
