public class UiEaseElasticOut : UiIntervalAction
{
    public static UiEaseElasticOut Create(UiIntervalAction action, float period) { return default; }
}
