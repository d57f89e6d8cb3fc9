public class UipItemBag : UiPage
{
}
