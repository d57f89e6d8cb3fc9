public class UipPrivilege : UiPage
{
    public void SetupDialog(CallSysDialog dialog) { }
}
