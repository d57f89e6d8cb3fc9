public class UipMouthSignIn : UiPage
{
    public void SetPageHideCallBack(IPageHideCallback callback) { }
}
