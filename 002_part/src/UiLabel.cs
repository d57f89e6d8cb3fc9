using UnityEngine;

public class UiLabel : UiControl
{
    public UiLabel() { }
    public UiLabel(UiLabel other) { }
    public void SetText(string text) { }
    public string GetText() { return default; }
    public void SetTextColor(Color color) { }
}
