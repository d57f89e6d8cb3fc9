public class UITextAlign
{
    public UITextAlign() { }
    public UITextAlign(UITextAlign other) { }
}
