using System.Collections.Generic;
using UnityEngine;

public class UiControl
{
    protected List<UiControl> _ChildList;
    protected Vector2 _ScrollOffset;
    public UiControl() { }
    public UiControl(UiControl other) { }
    public virtual void Init() { }
    public virtual void CreateChild() { }
    public void AddChild(UiControl child) { }
    public void AddChild(UiControl[] children) { }
    public void ClearChild() { }
    protected virtual void Draw(UiRenderState renderState) { }
    public void Render(UiRenderState renderState) { }
    public virtual void Tick(float deltaTime) { }
    public virtual void OnProcessResume() { }
    public virtual void OnBeforeDestroy() { }
    public virtual void SetName(string name) { }
    public virtual void SetScrollOffset(Vector2 offset) { }
    public Rect GetRect() { return default; }
    public Rect GetGlobalRect() { return default; }
    public Vector2 GetPos() { return default; }
    public float GetX() { return default; }
    public float GetY() { return default; }
    public float GetWidth() { return default; }
    public float GetHeight() { return default; }
    public void SetX(float x) { }
    public void SetY(float y) { }
    public void SetPos(float x, float y) { }
    public void SetWidth(float w) { }
    public void SetHeight(float h) { }
    public void SetAlpha(float a) { }
    public void SetVisible(bool v) { }
    public bool IsVisible() { return default; }
    public void Show() { }
    public void Hide() { }
    public void Enable(bool enable) { }
    public void SetUserData(int data) { }
    public int GetUserData() { return default; }
    public UiControl GetParentCtrl() { return default; }
    public void StopAllActions() { }
    public void RunUiAction(UiFiniteTimeAction action) { }
}
