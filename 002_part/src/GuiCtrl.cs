using UnityEngine;

public class GuiCtrl
{
	/// <summary>
	/// Whether the texture is drawn alpha-blended; a texture of the engine stand-in carries no
	/// pixel format, so every texture counts as having alpha.
	/// </summary>
	public static bool HasAlpha(Texture2D tex)
	{
		// Unity's implicit conversion: false only for a null or destroyed texture.
		return tex;
	}
}
