public class UipBuyItems : UiPage
{
    public void CreateWindow(CallSysDialog msg, bool isModal, int type) { }
}
