public class UiEaseBounceOut : UiIntervalAction
{
    public static UiEaseBounceOut Create(UiIntervalAction action) { return default; }
}
