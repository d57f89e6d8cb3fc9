using UnityEngine;

public class UiButton : UiControl
{
    public bool mPressScaleAnim;
    public UiButton() { }
    public UiButton(UiButton other) { }
    public void SetTextureDisable(Texture2D tex) { }
    public void SetRect(Rect rect) { }
}
