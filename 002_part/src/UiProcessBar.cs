public class UiProcessBar : UiControl
{
    public UiProcessBar() { }
    public UiProcessBar(UiProcessBar other) { }
    public void SetCurValue(float value) { }
    public void SetMinMaxValue(float min, float max) { }
}
