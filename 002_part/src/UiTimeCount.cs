public class UiTimeCount : UiControl
{
    public UiTimeCount() { }
    public UiTimeCount(UiTimeCount other) { }
    public void SetTime(float time) { }
}
