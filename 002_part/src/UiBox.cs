using UnityEngine;

public class UiBox : UiControl
{
    public UiNineSlicing mNineSlicing;
    public UiBox() { }
    public UiBox(UiBox other) { }
    public void SetTexture(Texture2D tex) { }
    public void PlayFadeAnim() { }
    public void PlayScaleAnim() { }
}
