using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every control: a rect relative to its parent (or page), visibility, enable state,
/// alpha, rotation, user data, a parent and children. Controls made with `new` or blank-filled
/// by the engine get their children (CreateChild) and Init once, when first added to a page or
/// to another control.
/// </summary>
[Serializable]
public class UiControl
{
	public string mName = string.Empty;
	public Rect mRect;
	public bool mVisible = true;
	public bool mEnable = true;
	public float mAlpha = 1f;
	public float mRotation;

	protected int mUserData;
	/// <summary>
	/// Not serialised, so serialisation does not follow a child back up to its parent. AddChild
	/// sets it again.
	/// </summary>
	[NonSerialized] protected UiControl mParent;
	protected List<UiControl> _ChildList;
	protected Vector2 _ScrollOffset;

	/// <summary>
	/// This guards Setup, so CreateChild and Init never run twice, even when a control is added
	/// again.
	/// </summary>
	private bool mCreated;

	public UiControl()
	{
		_ChildList = new List<UiControl>();
	}

	/// <summary>
	/// Copies the layout and state; children are made again by the subclass copy and CreateChild.
	/// </summary>
	public UiControl(UiControl other) : this()
	{
		// A null other leaves every default as it is.
		if (other == null)
			return;
		mName = other.mName;
		mRect = other.mRect;
		mVisible = other.mVisible;
		mEnable = other.mEnable;
		mAlpha = other.mAlpha;
		mRotation = other.mRotation;
		// The parent, children and scroll offset are not copied.
		mUserData = other.mUserData;
	}

	public virtual void Init()
	{
	}

	public virtual void CreateChild()
	{
	}

	/// <summary>
	/// Runs CreateChild then Init the first time the control joins a page or a parent.
	/// </summary>
	internal void Setup()
	{
		if (mCreated)
			return;
		mCreated = true;
		CreateChild();
		Init();
	}

	public void AddChild(UiControl child)
	{
		// Null and self are ignored. A control cannot be its own parent.
		if (child == null || child == this)
			return;
		// A child moving parents leaves the old parent's list first, so it is never in two lists.
		if (child.mParent != null && child.mParent != this)
			child.mParent._ChildList.Remove(child);
		child.mParent = this;
		// Adding a child to the same parent again does not list it twice.
		if (!_ChildList.Contains(child))
			_ChildList.Add(child);
		// Setup comes after the parent is set, so CreateChild and Init can reach it.
		child.Setup();
	}

	public void AddChild(UiControl[] children)
	{
		if (children == null)
			return;
		for (int i = 0; i < children.Length; i++)
			AddChild(children[i]);
	}

	public void ClearChild()
	{
		// Only children that still point here lose their parent.
		for (int i = 0; i < _ChildList.Count; i++)
		{
			if (_ChildList[i].mParent == this)
				_ChildList[i].mParent = null;
		}
		_ChildList.Clear();
	}

	/// <summary>
	/// The live list, not a copy: changes to it change the children.
	/// </summary>
	internal List<UiControl> Children()
	{
		return _ChildList;
	}

	/// <summary>
	/// The base draws the children inside this control's rect.
	/// </summary>
	protected virtual void Draw(UiRenderState renderState)
	{
		// A control with no children opens no GUI group.
		if (_ChildList.Count == 0)
			return;
		// Inside the group, the children's rects are relative to this rect.
		GUI.BeginGroup(GetRect());
		for (int i = 0; i < _ChildList.Count; i++)
			_ChildList[i].Render(renderState);
		GUI.EndGroup();
	}

	/// <summary>
	/// Draws a visible control with its alpha applied to the GUI colour.
	/// </summary>
	public void Render(UiRenderState renderState)
	{
		// A hidden control hides its children too.
		if (!mVisible)
			return;
		Color oldColor = GUI.color;
		Color color = oldColor;
		// Alphas multiply down the tree. A 0.5 child in a 0.5 parent draws at 0.25.
		color.a = oldColor.a * mAlpha;
		GUI.color = color;
		Draw(renderState);
		// Restored, so siblings drawn next keep the parent's colour.
		GUI.color = oldColor;
	}

	public virtual void Tick(float deltaTime)
	{
		for (int i = 0; i < _ChildList.Count; i++)
			_ChildList[i].Tick(deltaTime);
	}

	public virtual void OnProcessResume()
	{
		for (int i = 0; i < _ChildList.Count; i++)
			_ChildList[i].OnProcessResume();
	}

	public virtual void OnBeforeDestroy()
	{
		// This control's actions stop before its children's.
		StopAllActions();
		for (int i = 0; i < _ChildList.Count; i++)
			_ChildList[i].OnBeforeDestroy();
	}

	public virtual void SetName(string name)
	{
		mName = name;
	}

	internal string GetName()
	{
		return mName;
	}

	/// <summary>
	/// The offset of the list this control scrolls in (the list takes it off the places of its
	/// rows, in drawing and in GetGlobalRect).
	/// </summary>
	public virtual void SetScrollOffset(Vector2 offset)
	{
		_ScrollOffset = offset;
	}

	public Rect GetRect()
	{
		return mRect;
	}

	/// <summary>
	/// The rect in page coordinates: each parent's place (less the offset of a list it scrolls in)
	/// added, so clicks land where the control is drawn.
	/// </summary>
	public Rect GetGlobalRect()
	{
		float x = 0f;
		float y = 0f;
		// Without scrolling, a child at (10,20) in a parent at (100,50), which sits at (0,0) on
		// the page, gives (110,70).
		for (UiControl c = this; c != null; c = c.mParent)
		{
			UiScrollList list = c.mParent as UiScrollList;
			x += c.mRect.x - (list != null ? list._scrolloffset.x : 0f);
			y += c.mRect.y - (list != null ? list._scrolloffset.y : 0f);
		}
		// Width and height stay the local ones.
		return new Rect(x, y, mRect.width, mRect.height);
	}

	public Vector2 GetPos()
	{
		return new Vector2(mRect.x, mRect.y);
	}

	public float GetX()
	{
		return mRect.x;
	}

	public float GetY()
	{
		return mRect.y;
	}

	public float GetWidth()
	{
		return mRect.width;
	}

	public float GetHeight()
	{
		return mRect.height;
	}

	public void SetX(float x)
	{
		Rect r = mRect;
		r.x = x;
		mRect = r;
	}

	public void SetY(float y)
	{
		Rect r = mRect;
		r.y = y;
		mRect = r;
	}

	public void SetPos(float x, float y)
	{
		SetX(x);
		SetY(y);
	}

	public void SetWidth(float w)
	{
		Rect r = mRect;
		r.width = w;
		mRect = r;
	}

	public void SetHeight(float h)
	{
		Rect r = mRect;
		r.height = h;
		mRect = r;
	}

	public void SetAlpha(float a)
	{
		mAlpha = a;
	}

	internal float GetAlpha()
	{
		return mAlpha;
	}

	internal void SetRotation(float angle)
	{
		mRotation = angle;
	}

	internal float GetRotation()
	{
		return mRotation;
	}

	public void SetVisible(bool v)
	{
		mVisible = v;
	}

	public bool IsVisible()
	{
		return mVisible;
	}

	public void Show()
	{
		SetVisible(true);
	}

	public void Hide()
	{
		SetVisible(false);
	}

	public void Enable(bool enable)
	{
		mEnable = enable;
	}

	internal bool IsEnable()
	{
		return mEnable;
	}

	public void SetUserData(int data)
	{
		mUserData = data;
	}

	public int GetUserData()
	{
		return mUserData;
	}

	public UiControl GetParentCtrl()
	{
		return mParent;
	}

	public void StopAllActions()
	{
		// The actions are dropped without their Stop being called.
		UiActionManager.Instance().RemoveAllActionsFromTarget(this);
	}

	public void RunUiAction(UiFiniteTimeAction action)
	{
		// A null action is ignored. Otherwise it starts on this control at once.
		if (action == null)
			return;
		UiActionManager.Instance().AddAction(action, this);
	}
}
