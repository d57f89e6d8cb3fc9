using UnityEngine;

public class GuiCtrl
{
    public static bool HasAlpha(Texture2D tex) { return default; }
}
