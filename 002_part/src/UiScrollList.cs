using System.Collections.Generic;
using UnityEngine;

public class UiScrollList : UiControl
{
    public Vector2 _scrolloffset;
    public void AddControl(UiControl ctrl) { }
    public void DelAllControl() { }
    public void AutoCaclContainRect() { }
    public List<UiControl> GetChildList() { return default; }
    public Rect GetContainRect() { return default; }
}
