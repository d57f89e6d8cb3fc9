/// <summary>
/// A gift bag's offer page: OK orders the bag (confirmed on this page), Cancel closes the page.
/// </summary>
[System.Serializable]
public abstract class UipGiftBagPage : UiPage
{
    public UiButton mOKBtn;
    public UiButton mCancelBtn;

    // Orders this page's bag, confirmed.
    protected abstract void Order();

    public override void CreateChild()
    {
        AddControl(mOKBtn);
        AddControl(mCancelBtn);
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type != 0) return;

        if (button == mOKBtn)
        {
            // Closes the offer first; the order then runs with this page hidden.
            Hide();
            Order();
        }
        else if (button == mCancelBtn)
        {
            Hide();
        }
    }
}
