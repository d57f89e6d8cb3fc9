public class UipExchange : UiPage
{
    public void SetupDialog(CallSysDialog dialog) { }
}
