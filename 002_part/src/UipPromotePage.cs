public class UipPromotePage : UiPage
{
    public void SetContent(string content) { }
}
