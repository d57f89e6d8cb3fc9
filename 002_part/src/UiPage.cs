using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A screen of controls on its own GameObject. UiManager makes it once (Start: CreateChild, then
/// Init), shows and hides it (OnShow / OnHide), ticks it while shown, draws it and hands it the
/// clicks on its buttons (OnButtonClick(button, 0)). A page covers the whole screen.
/// </summary>
public class UiPage : MonoBehaviour
{
	protected int mPageTag;

	private List<UiControl> mControlList = new List<UiControl>();
	private List<UiControl> mGuestControlList = new List<UiControl>();
	private List<Rect> mMaskHoles = new List<Rect>();
	private bool mStarted;
	private bool mVisible;
	private bool mModal;
	private float mAlpha = 1f;
	private Vector2 mPopupInset;

	public virtual void CreateChild()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void OnShow()
	{
	}

	public virtual void OnHide()
	{
	}

	public virtual void OnButtonClick(UiButton button, int type)
	{
	}

	public virtual void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
	}

	/// <summary>
	/// Draws the controls in the order they were added, with the page's alpha, inset while a
	/// popup animation runs.
	/// </summary>
	protected virtual void DrawPage(UiRenderState renderState)
	{
		// The page's alpha multiplies the current GUI alpha and is undone at the end, so pages
		// drawn after this one keep their own alpha.
		Color oldColor = GUI.color;
		Color color = oldColor;
		color.a = oldColor.a * mAlpha;
		GUI.color = color;
		// The group is shrunk by the inset on every side. For example, an inset of (40, 30) on an
		// 800x600 screen gives a 720x540 group at (40, 30), and controls draw from its corner.
		GUI.BeginGroup(new Rect(mPopupInset.x, mPopupInset.y, GetWidth() - mPopupInset.x * 2f, GetHeight() - mPopupInset.y * 2f));
		// The loop runs over a copy, so a control that adds or removes controls while rendering
		// does not upset it.
		UiControl[] controls = mControlList.ToArray();
		for (int i = 0; i < controls.Length; i++)
			controls[i].Render(renderState);
		GUI.EndGroup();
		GUI.color = oldColor;
	}

	protected virtual void Tick(float deltaTime)
	{
	}

	protected virtual void OnPageDestroy()
	{
	}

	/// <summary>
	/// Adds a control to the page (it makes its children and inits the first time it is added).
	/// </summary>
	public void AddControl(UiControl ctrl)
	{
		// Adding a control a second time does nothing, so Setup runs only once for it.
		if (ctrl == null || mControlList.Contains(ctrl))
			return;
		mControlList.Add(ctrl);
		ctrl.Setup();
	}

	/// <summary>
	/// The control of that name among the page's controls and their children; null when none.
	/// </summary>
	public UiControl GetControl(string name)
	{
		return FindControl(mControlList, name);
	}

	private static UiControl FindControl(List<UiControl> list, string name)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// Depth first: a control is matched before its children. With duplicate names, the
			// first one found wins.
			if (list[i].GetName() == name)
				return list[i];
			UiControl found = FindControl(list[i].Children(), name);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Makes the page's controls once: CreateChild, then Init. The engine also calls it before
	/// the page's first frame.
	/// </summary>
	public void Start()
	{
		// Both the engine and Show/ShowModal call Start; this guard keeps the controls from being
		// built twice.
		if (mStarted)
			return;
		mStarted = true;
		CreateChild();
		Init();
	}

	public void Show()
	{
		ShowPage(false);
	}

	public void Hide()
	{
		if (!mVisible)
			return;
		// The page's state is cleared before UiManager and OnHide hear of it, so they see the page
		// as hidden and not modal.
		mVisible = false;
		mModal = false;
		Singleton<UiManager>.Instance().OnPageHide(this);
		OnHide();
	}

	/// <summary>
	/// Shows the page above the others; while it is shown only it takes the input.
	/// </summary>
	public void ShowModal()
	{
		ShowPage(true);
	}

	private void ShowPage(bool modal)
	{
		// The page is built before it is marked visible, so a page shown before its first frame
		// has its controls for OnShow.
		Start();
		// Showing a page that is already visible does nothing; ShowModal will not make a shown
		// page modal.
		if (mVisible)
			return;
		mVisible = true;
		mModal = modal;
		Singleton<UiManager>.Instance().OnPageShow(this);
		OnShow();
	}

	public bool IsVisible()
	{
		return mVisible;
	}

	// A page with guest controls (a mask) takes the input as a modal page does: a tap reaches only
	// what it lets through.
	internal bool IsModal()
	{
		return mModal || mGuestControlList.Count > 0;
	}

	public void SetAlpha(float alpha)
	{
		mAlpha = alpha;
	}

	internal float GetAlpha()
	{
		return mAlpha;
	}

	/// <summary>
	/// How far in from the screen edges the page is drawn (the popup animation sets it).
	/// </summary>
	internal void SetPopupInset(Vector2 inset)
	{
		mPopupInset = inset;
	}

	public int GetWidth()
	{
		return Screen.width;
	}

	public int GetHeight()
	{
		return Screen.height;
	}

	public void SetPageTag(int tag)
	{
		mPageTag = tag;
	}

	/// <summary>
	/// Takes the places of the guest controls again: clicks there pass through the page to them.
	/// </summary>
	public void RefreshMask()
	{
		mMaskHoles.Clear();
		for (int i = 0; i < mGuestControlList.Count; i++)
			mMaskHoles.Add(mGuestControlList[i].GetGlobalRect());
	}

	public void ClearGuestControl()
	{
		mGuestControlList.Clear();
		mMaskHoles.Clear();
	}

	/// <summary>
	/// A control of another page that stays clickable through this page (after RefreshMask).
	/// </summary>
	public void AddGuestControl(UiControl ctrl)
	{
		if (ctrl == null || mGuestControlList.Contains(ctrl))
			return;
		mGuestControlList.Add(ctrl);
	}

	public bool ContainGuestControl(UiControl ctrl)
	{
		return ctrl != null && mGuestControlList.Contains(ctrl);
	}

	public virtual void BeginCountDown()
	{
	}

	public virtual void EndCountDown()
	{
	}

	public virtual void ShowTips(string content)
	{
	}

	public virtual void ShowCtrlDirectionTutorial()
	{
	}

	public virtual void HideCtrlDirectionTutorial()
	{
	}

	public virtual bool SetArrowPoint(UiControl ctrl)
	{
		return false;
	}

	public virtual bool SetArrowPoint(UiControl ctrl, int offsetX, int offsetY)
	{
		return false;
	}

	// ---- driven by UiManager ----

	internal void TickPage(float deltaTime)
	{
		Tick(deltaTime);
		// The page ticks first, then its controls, over a copy of the list.
		UiControl[] controls = mControlList.ToArray();
		for (int i = 0; i < controls.Length; i++)
			controls[i].Tick(deltaTime);
	}

	internal void RenderPage(UiRenderState renderState)
	{
		DrawPage(renderState);
	}

	internal void ProcessResume()
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].OnProcessResume();
	}

	internal void DestroyPage()
	{
		// Unlike Hide, this does not tell UiManager; it only runs OnHide.
		if (mVisible)
		{
			mVisible = false;
			mModal = false;
			OnHide();
		}
		OnPageDestroy();
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].OnBeforeDestroy();
		// Unity's check is false once the object is already destroyed.
		if (this)
			Destroy(gameObject);
	}

	internal bool ContainsControl(UiControl ctrl)
	{
		// A child of one of the page's controls counts, because the walk goes up through its
		// parents.
		for (UiControl c = ctrl; c != null; c = c.GetParentCtrl())
		{
			if (mControlList.Contains(c))
				return true;
		}
		return false;
	}

	/// <summary>
	/// The button (or other control of type T) a click at pos lands on: a guest control in a mask
	/// hole first, then the page's own controls, the last drawn (and a child before its parent) first.
	/// </summary>
	internal T FindControlAt<T>(Vector2 pos) where T : UiControl
	{
		// The holes come only from the last RefreshMask. A tap outside every hole never reaches a
		// guest control.
		for (int i = mGuestControlList.Count - 1; i >= 0; i--)
		{
			if (!InMaskHole(pos))
				break;
			T guest = FindControlAt<T>(mGuestControlList[i], pos);
			if (guest != null)
				return guest;
		}
		// The last added control is drawn last, so it is on top and is tested first.
		for (int i = mControlList.Count - 1; i >= 0; i--)
		{
			T found = FindControlAt<T>(mControlList[i], pos);
			if (found != null)
				return found;
		}
		return null;
	}

	private bool InMaskHole(Vector2 pos)
	{
		for (int i = 0; i < mMaskHoles.Count; i++)
		{
			if (mMaskHoles[i].Contains(pos))
				return true;
		}
		return false;
	}

	private static T FindControlAt<T>(UiControl ctrl, Vector2 pos) where T : UiControl
	{
		if (!ctrl.IsVisible())
			return null;
		List<UiControl> children = ctrl.Children();
		for (int i = children.Count - 1; i >= 0; i--)
		{
			T child = FindControlAt<T>(children[i], pos);
			if (child != null)
				return child;
		}
		T found = ctrl as T;
		// A disabled control, or one outside a parent that clips it, takes no click.
		if (found != null && found.IsEnable() && found.GetGlobalRect().Contains(pos) && InShownParents(found, pos))
			return found;
		return null;
	}

	// Inside every parent's rect (the groups that clip its drawing), and every parent shown.
	private static bool InShownParents(UiControl ctrl, Vector2 pos)
	{
		for (UiControl p = ctrl.GetParentCtrl(); p != null; p = p.GetParentCtrl())
		{
			if (!p.IsVisible() || !p.GetGlobalRect().Contains(pos))
				return false;
		}
		return true;
	}
}
