public class UiRotateTo : UiIntervalAction
{
    public static UiRotateTo Create(float duration, float angle) { return default; }
}
