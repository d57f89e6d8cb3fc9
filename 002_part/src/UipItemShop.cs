public class UipItemShop : UiPage
{
}
