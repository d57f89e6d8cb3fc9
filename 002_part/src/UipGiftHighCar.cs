public class UipGiftHighCar : UiPage
{
}
