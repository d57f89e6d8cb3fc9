public class UipGiftRole : UiPage
{
}
