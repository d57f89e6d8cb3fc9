public class UipPopChest : UiPage
{
}
