public class UiBuyGem : UiControl
{
    public bool OnButtonClick(UiButton button) { return default; }
}
