public class UiDelayTime : UiIntervalAction
{
    public static UiDelayTime Create(float duration) { return default; }
}
