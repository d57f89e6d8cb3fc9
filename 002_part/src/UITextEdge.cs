/*
 * An outline setting for text, copied field by field, and a null source keeps the defaults (off,
 * size 1); UIDraw.CalcTextSize adds mEdgeSize on each side when its flag is set.
 */
using UnityEngine;

/// <summary>
/// An outline drawn round text.
/// </summary>
[System.Serializable]
public class UITextEdge
{
	public bool mUseEdge;
	public Color mEdgeColor;
	public int mEdgeSize = 1;

	public UITextEdge()
	{
	}

	public UITextEdge(UITextEdge other)
	{
		if (other == null)
			return;
		mUseEdge = other.mUseEdge;
		mEdgeColor = other.mEdgeColor;
		mEdgeSize = other.mEdgeSize;
	}

	public bool IsUseEdge()
	{
		return mUseEdge;
	}
}
