public class UiIntervalAction : UiFiniteTimeAction
{
    public bool InitWithDuration(float duration) { return default; }
}
