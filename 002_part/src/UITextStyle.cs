using UnityEngine;

public class UITextStyle
{
    public UITextEdge _Edge;
    public Color _Color;
    public UITextStyle() { }
    public UITextStyle(UITextStyle other) { }
}
