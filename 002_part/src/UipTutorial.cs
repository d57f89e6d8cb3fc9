public class UipTutorial : UiPage
{
    public void SetupPage(string text, int nextStep) { }
}
