public class UiCallFunc : UiFiniteTimeAction
{
    public UiCallFunc.CallFunc mCallFunc;
    public static UiCallFunc Create(object target) { return default; }
    public delegate void CallFunc();
}
