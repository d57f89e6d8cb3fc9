public class UipSubmitInfo : UiPage
{
    public void SetupDialog(CallSysDialog dialog) { }
    public void PreSetText(string text) { }
}
