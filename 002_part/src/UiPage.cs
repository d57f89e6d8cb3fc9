using UnityEngine;

public class UiPage : MonoBehaviour
{
    public virtual void CreateChild() { }
    public virtual void Init() { }
    public virtual void OnShow() { }
    public virtual void OnHide() { }
    public virtual void OnButtonClick(UiButton button, int type) { }
    public virtual void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo) { }
    protected virtual void DrawPage(UiRenderState renderState) { }
    protected virtual void Tick(float deltaTime) { }
    protected virtual void OnPageDestroy() { }
    public void AddControl(UiControl ctrl) { }
    public UiControl GetControl(string name) { return default; }
    public void Start() { }
    public void Show() { }
    public void Hide() { }
    public void ShowModal() { }
    public bool IsVisible() { return default; }
    public void SetAlpha(float alpha) { }
    public int GetWidth() { return default; }
    public int GetHeight() { return default; }
    public void SetPageTag(int tag) { }
    public void RefreshMask() { }
    public void ClearGuestControl() { }
    public void AddGuestControl(UiControl ctrl) { }
    public bool ContainGuestControl(UiControl ctrl) { return default; }
    public virtual void BeginCountDown() { }
    public virtual void EndCountDown() { }
    public virtual void ShowTips(string content) { }
    public virtual void ShowCtrlDirectionTutorial() { }
    public virtual void HideCtrlDirectionTutorial() { }
    public virtual bool SetArrowPoint(UiControl ctrl) { return default; }
    public virtual bool SetArrowPoint(UiControl ctrl, int offsetX, int offsetY) { return default; }
}
