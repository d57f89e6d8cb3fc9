public class UipPurchase : UiPage
{
}
