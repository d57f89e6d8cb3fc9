/// <summary>
/// The month sign-in page: the days signed this month, a button to sign today in and a close
/// button. The page that opened it hears when it shows and when it hides.
/// </summary>
[System.Serializable]
public class UipMouthSignIn : UiPage
{
    public UiBox mBg;

    public UiLabel mSignedDays;

    public UiButton mSignInBtn;

    public UiButton mCloseBtn;

    private IPageHideCallback mPageCallback;

    public override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mSignedDays);
        AddControl(mSignInBtn);
        AddControl(mCloseBtn);
    }

    public void SetPageHideCallBack(IPageHideCallback callback)
    {
        mPageCallback = callback;
    }

    public override void OnShow()
    {
        Refresh();
        if (mPageCallback != null)
            mPageCallback.OnPageShowed();
    }

    /// <summary>
    /// The callback is told once, then forgotten.
    /// </summary>
    public override void OnHide()
    {
        IPageHideCallback callback = mPageCallback;
        mPageCallback = null;
        if (callback != null)
            callback.OnPageHidden();
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type != 0)
            return;

        if (button == mSignInBtn)
        {
            MouthSignInManager.Instance().SignIn();
            Refresh();
        }
        else if (button == mCloseBtn)
        {
            Hide();
        }
    }

    private void Refresh()
    {
        mSignedDays.SetText(MouthSignInManager.Instance().GetSignedDays().ToString());
        mSignInBtn.Enable(!MouthSignInManager.Instance().IsSignedToday());
    }
}
