public class ExtraAction : UiFiniteTimeAction
{
    public static ExtraAction Create() { return default; }
}
