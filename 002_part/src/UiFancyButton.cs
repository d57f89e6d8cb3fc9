public class UiFancyButton : UiButton
{
    public UiFancyButton() { }
    public UiFancyLabel mContext;
    public UiFancyButton(UiFancyButton other) { }
}
