public class UiSizeTo : UiIntervalAction
{
    public static UiSizeTo Create(float duration, float width, float height) { return default; }
}
