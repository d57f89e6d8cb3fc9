using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes each page once (on its own GameObject), keeps the shown pages in the order they were
/// shown, ticks them, draws them and hands them the input. A mouse up over a visible, enabled
/// button goes to the top modal page when one is shown, otherwise to the shown pages from the
/// last shown down; the page whose button it is gets OnButtonClick(button, 0).
/// </summary>
public class UiManager : Singleton<UiManager>
{
	private const string ROOT_NAME = "UiManagerRoot";

	/// <summary>
	/// At most one page per class. A destroyed page is made again when next asked for.
	/// </summary>
	private Dictionary<Type, UiPage> mPages = new Dictionary<Type, UiPage>();
	/// <summary>
	/// In show order: the last one is the top one.
	/// </summary>
	private List<UiPage> mShownPages = new List<UiPage>();
	private GameObject mRootObject;
	private Font mSkinFont;
	private UiButton mPressedButton;
	private UiScrollList mDragList;
	private Vector2 mDragPos;

	public UiPage GetUiPage(Type pageType)
	{
		return CreateUiPage(pageType);
	}

	/// <summary>
	/// The page of that class, made on first call: a GameObject named after the class, the page
	/// component on it, then CreateChild and Init. Null for a type that is not a page.
	/// </summary>
	public UiPage CreateUiPage(Type pageType)
	{
		// Abstract types and non-page types cannot be added as the page component.
		if (pageType == null || !typeof(UiPage).IsAssignableFrom(pageType) || pageType.IsAbstract)
			return null;
		UiPage page;
		// The engine's test fails for a destroyed page too, so a destroyed page is made afresh.
		if (mPages.TryGetValue(pageType, out page) && page)
			return page;

		EnsureRoot();
		GameObject go = new GameObject(pageType.Name);
		page = (UiPage)go.AddComponent(pageType);
		mPages[pageType] = page;
		// The page is started here, so it is ready when returned.
		page.Start();
		return page;
	}

	public Font GetSkinFont()
	{
		if (!mSkinFont)
		{
			// Made once, or again if the engine destroyed it.
			mSkinFont = new Font();
			mSkinFont.name = "UiSkinFont";
		}
		return mSkinFont;
	}

	public void Initialize()
	{
		EnsureRoot();
		GetSkinFont();
	}

	/// <summary>
	/// Ticks every shown page and its controls.
	/// </summary>
	public void Update(float deltaTime)
	{
		// A copy, so pages shown or hidden during a tick do not upset the loop.
		UiPage[] pages = mShownPages.ToArray();
		for (int i = 0; i < pages.Length; i++)
		{
			if (pages[i] && pages[i].IsVisible())
				pages[i].TickPage(deltaTime);
		}
	}

	/// <summary>
	/// A press in progress is dropped when the program goes to the background.
	/// </summary>
	public void OnProcessPause()
	{
		ReleasePressedButton();
	}

	/// <summary>
	/// Back from the background, every control of every page refreshes what it shows.
	/// </summary>
	public void OnProcessResume()
	{
		// All pages ever made, shown or not.
		foreach (UiPage page in new List<UiPage>(mPages.Values))
		{
			if (page)
				page.ProcessResume();
		}
	}

	/// <summary>
	/// A new scene: the GUI root is made again if the load took it, and pages the load destroyed
	/// are forgotten, so they are made afresh when asked for.
	/// </summary>
	public void LoadUiPageOnLoadScene()
	{
		EnsureRoot();
		List<Type> gone = new List<Type>();
		foreach (KeyValuePair<Type, UiPage> pair in mPages)
		{
			// The engine's test is false for pages that the scene load destroyed.
			if (!pair.Value)
				gone.Add(pair.Key);
		}
		for (int i = 0; i < gone.Count; i++)
			mPages.Remove(gone[i]);
		mShownPages.RemoveAll(p => !p);
	}

	/// <summary>
	/// The scene goes: shown pages are hidden (OnHide), every page is destroyed (OnPageDestroy)
	/// and forgotten.
	/// </summary>
	public void OnDestroyScene()
	{
		ReleasePressedButton();
		List<UiPage> pages = new List<UiPage>(mPages.Values);
		// Cleared before destroying, so a page that calls back while it goes finds the manager
		// empty.
		mPages.Clear();
		mShownPages.Clear();
		for (int i = 0; i < pages.Count; i++)
		{
			// A plain reference test: pages the engine already destroyed still get DestroyPage.
			if (!ReferenceEquals(pages[i], null))
				pages[i].DestroyPage();
		}
	}

	/// <summary>
	/// Hides the page of class fromPage (if made) and shows the page whose class has the name
	/// nextPageName.
	/// </summary>
	public void ShowNextPage(Type fromPage, string nextPageName)
	{
		UiPage from;
		if (fromPage != null && mPages.TryGetValue(fromPage, out from) && from && from.IsVisible())
			from.Hide();

		// The full class name, with any namespace, from this assembly. Otherwise the type is null
		// and the error below is logged.
		Type nextType = typeof(UiManager).Assembly.GetType(nextPageName);
		UiPage next = CreateUiPage(nextType);
		if (!next)
		{
			Debug.LogError("UiManager.ShowNextPage: no page " + nextPageName);
			return;
		}
		next.Show();
	}

	// ---- pages and the GUI root ----

	internal void OnPageShow(UiPage page)
	{
		// Removing first moves a re-shown page to the top and keeps it listed once.
		mShownPages.Remove(page);
		mShownPages.Add(page);
	}

	internal void OnPageHide(UiPage page)
	{
		mShownPages.Remove(page);
		// A hidden page's button never stays pressed.
		ReleasePressedButton();
	}

	/// <summary>
	/// One GUI event (called from the root's OnGUI): a mouse press, drag or release goes to the page
	/// that takes the input, then every shown page draws (the modal ones last).
	/// </summary>
	internal void OnGUI()
	{
		Event e = Event.current;
		if (e == null)
			return;
		// The mouse is handled before drawing, so a press shows in the same event.
		if (e.type == EventType.MouseDown || e.type == EventType.MouseUp || e.type == EventType.MouseDrag)
			HandleMouse(e.type, e.mousePosition);

		UiRenderState renderState = new UiRenderState(e.type);
		UiPage[] pages = mShownPages.ToArray();
		// Pass 0 draws the non-modal pages and pass 1 the modal ones, so modal pages lie on top.
		// Within a pass, pages draw in show order.
		for (int pass = 0; pass < 2; pass++)
		{
			for (int i = 0; i < pages.Length; i++)
			{
				if (pages[i] && pages[i].IsVisible() && pages[i].IsModal() == (pass == 1))
					pages[i].RenderPage(renderState);
			}
		}
	}

	// The control of type T at pos on the pages that take the input.
	private T FindControlAt<T>(Vector2 pos) where T : UiControl
	{
		T found = null;
		UiPage inputPage = null;
		// The topmost modal page, if any.
		for (int i = mShownPages.Count - 1; i >= 0 && inputPage == null; i--)
		{
			if (mShownPages[i] && mShownPages[i].IsModal())
				inputPage = mShownPages[i];
		}
		// A modal page takes all the input; pages under it get none.
		if (inputPage != null)
		{
			found = inputPage.FindControlAt<T>(pos);
		}
		else
		{
			// Otherwise the pages are searched from the top down, and the first hit wins.
			for (int i = mShownPages.Count - 1; i >= 0 && found == null; i--)
			{
				if (mShownPages[i])
					found = mShownPages[i].FindControlAt<T>(pos);
			}
		}
		return found;
	}

	// A press on a list and a drag scroll it by the drag.
	private void HandleMouse(EventType type, Vector2 pos)
	{
		if (type == EventType.MouseDrag)
		{
			if (mDragList != null)
				mDragList.ScrollBy(new Vector2(mDragPos.x - pos.x, mDragPos.y - pos.y));
			mDragPos = pos;
			return;
		}
		UiButton button = FindControlAt<UiButton>(pos);
		if (type == EventType.MouseDown)
		{
			// A new press ends any earlier press and drag.
			ReleasePressedButton();
			mDragList = FindControlAt<UiScrollList>(pos);
			mDragPos = pos;
			if (button != null)
			{
				mPressedButton = button;
				button.SetPressed(true);
			}
			return;
		}

		// The click goes to the button under the release, if there is one.
		ReleasePressedButton();
		if (button == null)
			return;
		UiPage owner = FindPageOfControl(button);
		if (owner)
			owner.OnButtonClick(button, 0);
	}

	private UiPage FindPageOfControl(UiControl ctrl)
	{
		for (int i = mShownPages.Count - 1; i >= 0; i--)
		{
			if (mShownPages[i] && mShownPages[i].ContainsControl(ctrl))
				return mShownPages[i];
		}
		// Falls back to every made page, for a button on a page not in the shown list.
		foreach (UiPage page in mPages.Values)
		{
			if (page && page.ContainsControl(ctrl))
				return page;
		}
		return null;
	}

	private void ReleasePressedButton()
	{
		if (mPressedButton != null)
			mPressedButton.SetPressed(false);
		mPressedButton = null;
		// The drag ends with the press.
		mDragList = null;
	}

	private void EnsureRoot()
	{
		if (mRootObject)
			return;
		mRootObject = new GameObject(ROOT_NAME);
		mRootObject.AddComponent<UiManagerBehaviour>();
		// The root outlives scene loads. LoadUiPageOnLoadScene still remakes it if it is gone.
		UnityEngine.Object.DontDestroyOnLoad(mRootObject);
	}
}
