/// <summary>
/// The role gift bag's offer page (character 2).
/// OK orders it (confirmed on this page), Cancel closes the page.
/// </summary>
[System.Serializable]
public class UipGiftRole : UiPage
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
            PlayerInfoManager.Instance().OrderRoleBag(true);
        }
        else if (button == mCancelBtn)
        {
            Hide();
        }
    }
}
