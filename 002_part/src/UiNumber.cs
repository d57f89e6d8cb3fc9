public class UiNumber : UiControl
{
    public UiNumber() { }
    public UiNumber(UiNumber other) { }
    public void SetCurValue(int value) { }
}
