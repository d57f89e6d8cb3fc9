public class UipSystemDialog : UiPage
{
    public void SetupDialog(CallSysDialog dialog, int type) { }
}
