public class UipBuyNewCar : UiPage
{
}
