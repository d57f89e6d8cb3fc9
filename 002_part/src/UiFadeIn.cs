public class UiFadeIn : UiIntervalAction
{
    public static UiFadeIn Create(float duration) { return default; }
}
