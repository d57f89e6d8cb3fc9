using UnityEngine;

public class UIDraw
{
    public static void DrawText(Rect rect, string text, UIFont font, UITextStyle style, UITextAlign align, bool flag) { }
    public static Vector2 CalcTextSize(string text, UIFont font, UITextStyle style, bool flag) { return default; }
}
