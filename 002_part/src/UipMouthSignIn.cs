/// <summary>
/// The month sign-in page, with a close button. The page that opened it hears when it shows and
/// when it hides.
/// </summary>
[System.Serializable]
public class UipMouthSignIn : UiPage
{
    public UiBox mBg;

    public UiButton mCloseBtn;

    private IPageHideCallback mPageCallback;

    public override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mCloseBtn);
    }

    public void SetPageHideCallBack(IPageHideCallback callback)
    {
        // Set it before showing; OnShow tells it only if it is set by then.
        mPageCallback = callback;
    }

    public override void OnShow()
    {
        if (mPageCallback != null)
            mPageCallback.OnPageShowed();
    }

    /// <summary>
    /// The callback is told once, then forgotten.
    /// </summary>
    public override void OnHide()
    {
        // Cleared before the call, so a callback that hides the page again is not told twice, and
        // a callback it sets is kept.
        IPageHideCallback callback = mPageCallback;
        mPageCallback = null;
        if (callback != null)
            callback.OnPageHidden();
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type != 0)
            return;

        if (button == mCloseBtn)
        {
            Hide();
        }
    }

}
