public class UiPageAnimationManager : Singleton<UiPageAnimationManager>
{
    public UiPageAnimationManager.AnimInfo AnimPageFadeIn(UiPage page, string animName, UiPageAnimationManager.EaseType ease) { return default; }
    public UiPageAnimationManager.AnimInfo AnimPageFadeOut(UiPage page, string animName, UiPageAnimationManager.EaseType ease) { return default; }
    public UiPageAnimationManager.AnimInfo AnimScalePopup(UiPage page, string animName, UiPageAnimationManager.EaseType easeX, UiPageAnimationManager.EaseType easeY, int fromX, int fromY, int toX, int toY, float timeX, float timeY) { return default; }
    public void Update(float deltaTime) { }
    public void OnBeforeSceneDestroy() { }
    public class AnimInfo
    {
        public string mAnimName;
        public bool mDependsTime;
    }
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeOutQuad,
    }
}
