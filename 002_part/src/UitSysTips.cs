public class UitSysTips : UiPage
{
    public void SetupTips(string text, EToastType type, float time) { }
}
