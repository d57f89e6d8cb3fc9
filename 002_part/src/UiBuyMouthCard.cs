public class UiBuyMouthCard : UiControl
{
    public UiButton mClickBtn;
    public void RefreshUI() { }
}
