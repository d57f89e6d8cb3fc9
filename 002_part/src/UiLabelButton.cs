public class UiLabelButton : UiButton
{
    public UiLabel mContext;
    public void SetText(string text) { }
}
