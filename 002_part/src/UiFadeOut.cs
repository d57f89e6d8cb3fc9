public class UiFadeOut : UiIntervalAction
{
    public static UiFadeOut Create(float duration) { return default; }
}
