using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of controls scrolled by _scrolloffset; each child gets the offset, so it is drawn and
/// clicked where it shows.
/// </summary>
[System.Serializable]
public class UiScrollList : UiControl
{
	public Vector2 _scrolloffset;

	protected Rect mContainRect;

	public void AddControl(UiControl ctrl)
	{
		AddChild(ctrl);
		if (ctrl != null)
			ctrl.SetScrollOffset(_scrolloffset);
	}

	public void DelAllControl()
	{
		ClearChild();
		// With the content emptied, ScrollBy keeps the offset at 0 until AutoCaclContainRect runs
		// again.
		mContainRect = new Rect(0f, 0f, 0f, 0f);
	}

	/// <summary>
	/// The rect from the list's origin that holds every child.
	/// </summary>
	public void AutoCaclContainRect()
	{
		float w = 0f;
		float h = 0f;
		for (int i = 0; i < _ChildList.Count; i++)
		{
			Rect r = _ChildList[i].GetRect();
			// Only the right and bottom edges count; the rect always starts at 0,0.
			w = Mathf.Max(w, r.x + r.width);
			h = Mathf.Max(h, r.y + r.height);
		}
		mContainRect = new Rect(0f, 0f, w, h);
	}

	/// <summary>
	/// A drag by delta scrolls the list, within its content (AutoCaclContainRect).
	/// </summary>
	internal void ScrollBy(Vector2 delta)
	{
		// The offset stays between 0 and content minus view. For example, content 500 high in a
		// list 200 high scrolls y from 0 to 300. Content smaller than the list pins it to 0.
		_scrolloffset.x = Mathf.Max(0f, Mathf.Min(_scrolloffset.x + delta.x, mContainRect.width - GetWidth()));
		_scrolloffset.y = Mathf.Max(0f, Mathf.Min(_scrolloffset.y + delta.y, mContainRect.height - GetHeight()));
	}

	public List<UiControl> GetChildList()
	{
		return _ChildList;
	}

	public Rect GetContainRect()
	{
		return mContainRect;
	}

	protected override void Draw(UiRenderState renderState)
	{
		GUI.BeginGroup(GetRect());
		// The group is moved back by the offset and grown by it, so it still covers the list's
		// rect, and the outer group clips it.
		GUI.BeginGroup(new Rect(-_scrolloffset.x, -_scrolloffset.y, GetWidth() + _scrolloffset.x, GetHeight() + _scrolloffset.y));
		for (int i = 0; i < _ChildList.Count; i++)
		{
			// The offset is set again on every draw, so each child's scroll offset matches the
			// last one drawn.
			_ChildList[i].SetScrollOffset(_scrolloffset);
			_ChildList[i].Render(renderState);
		}
		GUI.EndGroup();
		GUI.EndGroup();
	}
}
