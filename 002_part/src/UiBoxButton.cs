public class UiBoxButton : UiButton
{
}
