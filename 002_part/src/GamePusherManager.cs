/*
 * Holds the last notice received from the server and shows it on the promote page. The page shows
 * either the notice content or, when there is no notice, fallback message 1133. ShowPushUnit shows
 * the page at most once per instance, while GameShowPushUnit shows it on every call.
 */
using UnityEngine;
using System;

[Serializable]
public class GamePusherManager
{
	[NonSerialized]
	private static GamePusherManager mInstance = null;
	
	private bool mShowPush = false;
	
	private G2C_NoticeMsg mPushUnit = null;
	
	private bool mCareerShowPush = false;
	
	public GamePusherManager()
	{
	}
	
	public static GamePusherManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new GamePusherManager();
		}
		return mInstance;
	}
	
	public virtual void ReceivePushUnit(G2C_NoticeMsg unit)
	{
		mPushUnit = unit;
	}
	
	public virtual void ShowPushUnit()
	{
		// mShowPush is set even when the page is not shown, so later calls to this method never
		// show it again.
		if (!mShowPush) InternalShowPage();
		mShowPush = true;
	}

	public virtual void GameShowPushUnit()
	{
		InternalShowPage();
	}
	
	public virtual bool IsAutoShow()
	{
		// Auto-show requires a notice with ucSwitch equal to 1.
		return mPushUnit != null && 1 == mPushUnit.ucSwitch;
	}

	private void InternalShowPage()
	{
		string content = null;
		int dialogType = 0;
		// 服务器过来的消息配置有效
		if (mPushUnit != null) 
		{
			content = mPushUnit.GetContent();
			if (1 == mPushUnit.ucSwitch)
			{
				CallSysDialog m_Dialog = new CallSysDialog();
		    	m_Dialog.mTitle = mPushUnit.GetTitle();
		    	m_Dialog.mText = mPushUnit.GetContent();
		    	m_Dialog.mObject = mPushUnit.GetLink();
		    	m_Dialog.mOKCallBack = OnPushOKClick;
		    	m_Dialog.mCancelCallBack = OnPushCancelClick;
		    	// Dialog type 1 maps to page tag 0 and type 2 maps to tag 1. Any other type leaves
		    	// the tag at 0.
		    	byte type = mPushUnit.ucDialogType;
		    	if(type == 1)
		    	{
		    		dialogType = 0;
		    	}
		    	else if(type == 2)
		    	{
		    		dialogType = 1;
		    	}
				
			}
		} else {
			// With no notice received, the page shows fallback message 1133 with tag 0.
			content = GameMessageManager.Instance().GetString(1133);
		}
		//弹出轮播界面
		UipPromotePage promotePage = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPromotePage)) as UipPromotePage;
		// Content and tag are applied only when the page exists and is hidden; otherwise this call
		// changes nothing on the page.
		if (promotePage && !promotePage.IsVisible()) 
		{
			promotePage.SetContent(content);
			promotePage.SetPageTag(dialogType);
			promotePage.ShowModal();
		}
	}
	
	public virtual bool OnPushOKClick(object obj)
	{
    	// Opens the link only for dialog type 2 with a non-empty link, and always returns true.
    	if (mPushUnit != null && 2 == mPushUnit.ucDialogType
    		&& !string.IsNullOrEmpty(mPushUnit.GetLink()))
						    	SystemCaller.Instance().OpenWebSite(mPushUnit.GetLink());
		return true;
	}
	
	private bool OnPushCancelClick(object obj)
	{
		return true;
	}
}
