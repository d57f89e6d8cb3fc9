public class UiRepeatForever : UiIntervalAction
{
    public static UiRepeatForever Create(UiIntervalAction action) { return default; }
}
