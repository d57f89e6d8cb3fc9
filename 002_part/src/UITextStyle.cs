using UnityEngine;

/// <summary>
/// The colour of text and its outline.
/// </summary>
[System.Serializable]
public class UITextStyle
{
	public UITextEdge _Edge;
	public Color _Color = Color.white;

	public UITextStyle()
	{
		_Edge = new UITextEdge();
	}

	public UITextStyle(UITextStyle other)
	{
		// The edge is always a new object, never shared with the source, even when the source is
		// null.
		_Edge = new UITextEdge(other != null ? other._Edge : null);
		if (other == null)
			return;
		_Color = other._Color;
	}
}
