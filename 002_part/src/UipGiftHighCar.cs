/// <summary>
/// The high car gift bag's offer page (car 12003 and 20 of each prop).
/// OK orders it (confirmed on this page), Cancel closes the page.
/// </summary>
[System.Serializable]
public class UipGiftHighCar : UiPage
{
    public UiButton mOKBtn;
    public UiButton mCancelBtn;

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
            Hide();
            PlayerInfoManager.Instance().OrderHighCarBag(true);
        }
        else if (button == mCancelBtn)
        {
            Hide();
        }
    }
}
