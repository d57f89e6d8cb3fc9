using UnityEngine;

/// <summary>
/// The activity page: one entry per activity (its name; clickable while its reward waits) and a
/// close button. Taking an entry accepts that activity. The page that opened it hears when it hides.
/// </summary>
[System.Serializable]
public class UipActivity : UiPage
{
	public UiBox mBg;

	public UiButton mCloseBtn;

	public UiScrollList mActivityList;

	// Layout of one entry; entry i is placed i heights below it.
	public UiLabelButton mActivityElem;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mActivityList);
		AddControl(mCloseBtn);
	}

	public override void OnShow()
	{
		RefreshList();
	}

	public override void OnHide()
	{
		// Entries are removed on hide and built again on show.
		mActivityList.DelAllControl();
		ActivityManager.Instance().OnActivityPageHidden();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;

		if (button == mCloseBtn)
		{
			Hide();
			return;
		}

		// Only clicks on list entries go on from here; other buttons are ignored.
		int index = mActivityList.GetChildList().IndexOf(button);
		if (index < 0)
			return;
		// The user data is the entry's index in the activity list as it was when the list was
		// built.
		ActivityManager.Instance().AcceptActivity(ActivityManager.Instance().GetActivityList()[button.GetUserData()]);
		// The list is rebuilt so the entry just taken shows its new state.
		RefreshList();
	}

	private void RefreshList()
	{
		mActivityList.DelAllControl();
		var units = ActivityManager.Instance().GetActivityList();
		Rect r = mActivityElem.GetRect();
		for (int i = 0; i < units.Count; i++)
		{
			UiLabelButton elem = new UiLabelButton();
			// For example, a template at y 20 and 60 high puts entry 2 at y 140.
			elem.mRect = new Rect(r.x, r.y + i * r.height, r.width, r.height);
			elem.mContext.mRect = mActivityElem.mContext.mRect;
			elem.SetText(units[i].mName);
			elem.SetUserData(i);
			elem.Enable(units[i].IsWaitAccept());
			mActivityList.AddControl(elem);
		}
		// The content size is worked out after every entry is in, so scrolling reaches the last
		// one.
		mActivityList.AutoCaclContainRect();
	}
}
