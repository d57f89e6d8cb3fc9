public class UipNewYearGiftBag : UiPage
{
}
