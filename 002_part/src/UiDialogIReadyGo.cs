public class UiDialogIReadyGo : UiDialog
{
    public virtual void SetupPage(string str) { }
    public virtual void switchToGemPad() { }
    public virtual void switchToMoneyPad() { }
}
