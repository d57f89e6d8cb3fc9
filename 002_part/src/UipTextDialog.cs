public class UipTextDialog : UiPage
{
    public void SetupDialog(CallSysDialog dialog) { }
}
