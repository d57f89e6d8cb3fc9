using UnityEngine;

public class UIFont
{
    public UIFont() { }
    public UIFont(UIFont other) { }
    public Font GetFont() { return default; }
    public int GetFontSize() { return default; }
    public FontStyle GetFontStyle() { return default; }
}
