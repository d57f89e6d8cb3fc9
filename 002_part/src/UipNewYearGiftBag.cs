/// <summary>
/// The new-year gift bag's page. The bag has no order of its own in the purchase table, so the
/// page only shows it; Cancel closes it.
/// </summary>
[System.Serializable]
public class UipNewYearGiftBag : UiPage
{
    public UiButton mCancelBtn;

    public override void CreateChild()
    {
        AddControl(mCancelBtn);
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        // Any other button or click type is ignored.
        if (type == 0 && button == mCancelBtn)
            Hide();
    }
}
