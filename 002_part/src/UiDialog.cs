public class UiDialog : UiPage
{
    public virtual void ShowWithCallback(IPageHideCallback pageCallback) { }
    public void CloseModal() { }
}
