public class UipTask : UiPage
{
}
