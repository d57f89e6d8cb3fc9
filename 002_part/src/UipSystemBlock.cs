public class UipSystemBlock : UiPage
{
    public void BeginHide() { }
}
