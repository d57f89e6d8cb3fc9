using System;

public class UiSequence : UiIntervalAction
{
    public static UiSequence Create(Array actions) { return default; }
    public static UiSequence CreateWithTwoActions(UiFiniteTimeAction one, UiFiniteTimeAction two) { return default; }
}
