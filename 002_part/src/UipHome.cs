/*
 * Runs the home screen page. OnShow subscribes to the player, achievement, task, chest and
 * activity managers, fills the count badges and gift list, shows the selected car with its
 * character and pet when the car is owned, and slides the three pads in. Every button click goes
 * through DoButtonAction: it either hides this page and opens another through
 * UiManager.ShowNextPage, or opens a modal page or dialog. Manager callbacks keep the badges and
 * the extend-button marker in step with the counts. OnHide unregisters the page and releases the
 * gift list and car view.
 */
using UnityEngine;
using System;

[Serializable]
public class UipHome : UiPageIReadyGo, 
	IAchievement, IActivity, IChest, ITask, IWallet, IPropertyUpdate, 
	IOwnCar, ITutorial, IPageHideCallback
{
	public UiBox mUiBg;
    
	public float mDecRotateTime = 3;
	public float mDecRotateTime2 = 3;
	/// <summary>
	/// Horizontal offset of each shake step on mRightPad.mCustomService. With 10, the button moves
	/// +10, -10, +10, -10, +10, -10, so the net offset is zero.
	/// </summary>
	public float mAnimLeftRightStep = 10;
    
	/// <summary>
	/// These gift buttons are not added in CreateChild. ReFlashGiftList adds them to
	/// mRightPad.mGiftList when their offer is available.
	/// </summary>
	public UiButton mNewPlayerGiftBtn;
	public UiButton mCarGiftBtn;
	public UiButton mHighCarGiftBtn;
	public UiButton mItemGiftBtn;
	public UiButton mRoleGiftBtn;
	public UiButton mLuckyBagBtn;
	public UiButton mChargeGiftBtn;
	public UiButton mMailBtn;
	public UiButton mActiveExchangeBtn; // 趣币兑换
	public UiButton mPromoteBtn;
	
	// 扩展view.
	public UiButton mExtendBtn; // 右下角的扩展按钮.
    public UiBox mExtendBg;
    public UiLabel mExtendLbl;
	public ExtentRightContainer mExtentRightContainer;
	public ExtentDownContainer mExtentDownContainer;
	
	public HomeLeftPad mLeftPad;
	public HomeRightPad mRightPad;
	public HomeBottomPad mBottomPad;
	
	public UiBox mRaidBg;
	public UiLabel mRaidTip;
	
	public UiViewportBox mCarView;
    
	/// <summary>
	/// Filled on each OnShow. A null result ends OnShow early.
	/// </summary>
	private CraftData[] mCraftDataList;
	/// <summary>
	/// Set on each OnShow, and 0 is treated as no selection. OnPageHidden reads it again to decide
	/// whether to bring the car view back.
	/// </summary>
	private int mSelecetCarId;
	
	/// <summary>
	/// Static, so it is shared by every instance. The welcome sound therefore plays on the first
	/// OnShow only, not on every show.
	/// </summary>
	[NonSerialized] private static bool mFirstHome = true;
    
    /// <summary>
    /// Looked up from UiManager at tutorial step 12 (in OnShow) or step 18 (in OnTutorialAction)
    /// before SetupPage is called on it.
    /// </summary>
    private UipTutorial	mTalkTutorial;
    
    [NonSerialized] private const string Show_UnLockPet_Toast = "Show_UnLockPet_Toast";
	/// <summary>
	/// Settings key that records that the stations-unlocked toast has been shown, so it appears at
	/// most once.
	/// </summary>
	[NonSerialized] private const string Show_UnLock_Stations_Toast = "Show_UnLock_Stations_Toast";
    
    //测试用.
	private bool mTestFalse = false;
	
	/// <summary>
	/// Toggled by mExtendBtn. OnShow resets it to false together with collapsing both containers,
	/// so the first click after a show always expands them.
	/// </summary>
	private bool mIsExtend = false; // 是否是展开状态.
    
	public override void CreateChild()
	{
		AddControl(mUiBg);
		AddControl(mCarView);
		
		//扩展隐藏.
		AddControl(mExtendBtn);
		AddControl(mExtendBg);
		AddControl(mExtendLbl);
		AddControl(mExtentRightContainer);
		AddControl(mExtentDownContainer);
		
		AddControl(mBottomPad); //底栏.
		AddControl(mRightPad);
		AddControl(mRaidBg);
		AddControl(mRaidTip);
		AddControl(mExtentRightContainer.mMailBtn);
		AddControl(mExtentRightContainer.mActiveExchangeBtn);
		AddControl(mExtentRightContainer.mPromoteBtn);
		AddControl(mExtentRightContainer.mItemShop);

		AddControl(mExtentRightContainer.mVIPBtn);
	}
	
	public override void Init()
	{
		
	}
	
	public override void OnChangeCarCount(int curValue)
	{
	}

	/// <summary>
	/// Only type 0 triggers a button action; every other type is ignored.
	/// </summary>
	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
		{
			DoButtonAction(button);
		}
	}
	
	public override void OnShow()
	{
		Singleton<PopMessageManager>.Instance().PopGiftBag();
		PlayerInfoManager.Instance().RegisterNotify(this);
		AchievementManager.Instance().RegisterNotify(this);
		TaskManager.Instance().RegisterNotify(this);
		ChestManager.Instance().RegisterNotify(this);
		ActivityManager.Instance().RegisterNotify(this);
		
		ReFlashChest();
		ReFlashRaidTip();
		ReFlashGiftList();
		RefreshExtendButtonMsg();
		
		// Either early return below skips everything after it: car view, badges, tutorial, pad
		// animations and the extend reset. Registrations and the chest, raid and gift refreshes
		// above have already run.
		mCraftDataList = Singleton<CraftDataManager>.Instance().GetAllData();
        if (mCraftDataList == null)
        {
        	Debug.LogError("Missing CarData");
        	return;
        }
        
		mSelecetCarId = GarageManager.Instance().GetSelectedCarId();
		if (mSelecetCarId == 0)
		{
			Debug.LogError("Missing SelectedCar");
			return;
		}

		// Stays 0 when there is no current character, and 0 is passed to the car view as is.
		int currCharacterId = 0;
		Character crtCharacter = CharacterManager.Instance().GetCurCharacter();
		if (crtCharacter != null)
		{
			currCharacterId = (int)crtCharacter.GetCharacterID();
		}
		
        // The car, character and pet are shown only when the selected car is owned; otherwise the
        // whole view is hidden.
        if (GarageManager.Instance().IsBuyCar(mSelecetCarId))
		{
			// 车辆展示初始化.
			mCarView.Show();
        	mCarView.ShowCraft(mSelecetCarId);
        	mCarView.ShowCharacter(currCharacterId);
        	mCarView.ShowPet((int)PetManager.Instance().GetCurPetID());
        	mCarView.PlayCharacterAnim(ECharacterAnimType.Drive);
		}
		else //暂时隐藏
		{
			mCarView.Hide();
		}
		
		//提醒玩家第一次生涯完成的奖励
		if (CareerManager.Instance().IsNeedRemindFinish())
		{
			CareerManager.Instance().RemindFirstFinish();
		}
        
        // Each badge shows the count and hides the label and its background together when the
        // count is 0. For example, cnt = 3 shows "3", and cnt = 0 hides both.
        int cnt = (int)AchievementManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mAchievementCount.SetText(cnt.ToString());
		mExtentDownContainer.mAchievementCount.SetVisible(cnt > 0);
		mExtentDownContainer.mAchievementCountBg.SetVisible(cnt > 0);

        cnt = (int)TaskManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mMissionCount.SetText(cnt.ToString());
		mExtentDownContainer.mMissionCount.SetVisible(cnt > 0);
		mExtentDownContainer.mMissionCountBg.SetVisible(cnt > 0);
		
        cnt = (int)ActivityManager.Instance().GetWaitAcceptCount();
		mExtentDownContainer.mActivityCnt.SetText(cnt.ToString());
		mExtentDownContainer.mActivityCnt.SetVisible(cnt > 0);
		mExtentDownContainer.mActivityBg.SetVisible(cnt > 0);
        
        //引导
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
        {
        	TutorialMaskManager.Instance().RegisterNotify(this);
        	
        	// At step 12 the talk page shows one of two messages, chosen by IsTel, and is given 13
        	// as the following step.
        	if (TutorialMaskManager.Instance().GetCurrStep() == 12)
        	{
        		mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
        		
	        	string textNeed = string.Empty;
				if (PlayerRankerManager.Instance().IsTel())
				{
					textNeed = GameMessageManager.Instance().GetString(1241);
				}
				else
				{
					textNeed = GameMessageManager.Instance().GetString(1176);
				}
				mTalkTutorial.SetupPage(textNeed, 13);
        	}
        }
        
		// Each pad starts fully transparent and offset off screen: left at x -200, right at x
		// +300, bottom at y +200. Each then moves to (0,0) over 1.0 s while fading in over 0.8 s,
		// both wrapped in an elastic ease-out with parameter 0.35.
		mLeftPad.SetAlpha(0);
		mLeftPad.SetX(-200);
		
		mLeftPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(new UiIntervalAction[] {
				UiMoveTo.Create(1.0f, new Vector2(0, 0)),
				UiFadeIn.Create(0.8f)
		}), 0.35f));
		
		mRightPad.SetAlpha(0);
		mRightPad.SetX(300);
		
		mRightPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(new UiIntervalAction[] {
				UiMoveTo.Create(1.0f, new Vector2(0, 0)),
				UiFadeIn.Create(0.8f)
		}), 0.35f));
		
		mBottomPad.SetAlpha(0);
		mBottomPad.SetY(200);
		
		mBottomPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(new UiIntervalAction[] {
				UiMoveTo.Create(1.0f, new Vector2(0, 0)),
				UiFadeIn.Create(0.8f)
		}), 0.35f));
		
		if (mFirstHome)
		{
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Home_Welcome);
			mFirstHome = false;
		}
		
		UiSequence moveLeft = UiSequence.Create(new UiMoveBy[] {
		    	UiMoveBy.Create(0.1f, new Vector2(mAnimLeftRightStep, 0)),
				UiMoveBy.Create(0.1f, new Vector2(-mAnimLeftRightStep, 0)),
				UiMoveBy.Create(0.1f, new Vector2(mAnimLeftRightStep, 0)),
				UiMoveBy.Create(0.1f, new Vector2(-mAnimLeftRightStep, 0)),
				UiMoveBy.Create(0.1f, new Vector2(mAnimLeftRightStep, 0)),
				UiMoveBy.Create(0.1f, new Vector2(-mAnimLeftRightStep, 0))
		});
		
		// The bounced shake (six 0.1 s moves) is followed by a 1 s pause and repeated forever.
		// Because the moves cancel out, the button never drifts.
		UiSequence seq = UiSequence.Create(new UiIntervalAction[] {
		    	UiEaseBounceOut.Create(moveLeft),
		    	UiDelayTime.Create(1)
		});
		
		mRightPad.mCustomService.RunUiAction(UiRepeatForever.Create(seq));
		
		//展开的按钮.
		mExtentRightContainer.SetWidth(0);
		mExtentRightContainer.HideAnimation();
		mExtentDownContainer.SetHeight(0);
		mExtentDownContainer.HideAnimation();
		mExtendBtn.SetRotation(0);
		mIsExtend = false;

		HideExchange();
		
		// ShowRank also calls UpdateLockStationsUi, so the delayed toast may be scheduled twice.
		// The settings flag makes the later call return without showing a second toast.
		if(CheatManager.Instance().IsShowExchangeAndRankAndActivity())
		{
			ShowRank();
			UpdateLockStationsUi();
		}
		else
		{
			HideRank();
			mBottomPad.mStationsLock.Hide();
		}
	}
	
	public override void OnReceiveCheat()
	{
		// Toggles the stations button the same way as the end of OnShow.
		if(CheatManager.Instance().IsShowExchangeAndRankAndActivity())
		{
			ShowRank();
		}
		else
		{
			HideRank();
			mBottomPad.mStationsLock.Hide();
		}
	}
	
	public override void HideExchange()
	{
		mExtentRightContainer.mActiveExchangeBtn.Hide();
	}
	
	public override void ShowExchange()
	{
		mExtentRightContainer.mActiveExchangeBtn.Show();
	}
	
	public override void HideRank()
	{
		mBottomPad.mStationsBtn.Hide();
	}
	
	public override void ShowRank()
	{
		mBottomPad.mStationsBtn.Show();
		UpdateLockStationsUi();
	}
	
	/// <summary>
	/// Also clears the activity page-hide callback and empties the gift list. Release is called on
	/// the car view, which OnShow fills again on the next show.
	/// </summary>
	public override void OnHide()
	{
		PlayerInfoManager.Instance().UnRegisterNotify(this);
		WalletManager.Instance().UnRegisterNotify(this);
		GarageManager.Instance().UnRegisterNotify(this);
		AchievementManager.Instance().UnRegisterNotify(this);
		TaskManager.Instance().UnRegisterNotify(this);
		ChestManager.Instance().UnRegisterNotify(this);
		ActivityManager.Instance().UnRegisterNotify(this);
		ActivityManager.Instance().SetPageHideCallBack(null);
		TutorialMaskManager.Instance().UnRegisterNotify(this);
		
		// 释放礼物.
		mRightPad.mGiftList.DelAllControl();
		
		mCarView.Release();
	}
	
	public override bool IsPetBtnActive()
	{
		// The pet button counts as active when career child (1, 2) is not locked.
		// IsStationsBtnActive checks (1, 3) the same way.
		return !CareerManager.Instance().GetCareerChildIsLock(1, 2);
	}

	public override bool IsStationsBtnActive()
	{
		return !CareerManager.Instance().GetCareerChildIsLock(1, 3);
	}
	
	public override void ShowUnLockPetToast()
	{
	}
	
	public override void ShowUnLockStationsToast()
	{
		// The first call shows the toast and stores true. Every later call returns here, even
		// across page shows.
		if (PlayerSettingsManager.Instance().GetBoolean(Show_UnLock_Stations_Toast, false))
		{
			return;
		}
		
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1260));
		PlayerSettingsManager.Instance().SetBoolean(Show_UnLock_Stations_Toast, true);
	}
	
	public override void UpdateLockPetUi()
	{
	}
	
	/// <summary>
	/// When stations are available, the lock icon is hidden and ShowUnLockStationsToast is run 2 s
	/// later through an action sequence on mUiBg. Otherwise the lock stays visible.
	/// </summary>
	public override void UpdateLockStationsUi()
	{
		 if (IsStationsBtnActive())
		 {
		 	mBottomPad.mStationsLock.Hide();
		 	
		 	UiCallFunc callEvent = UiCallFunc.Create(this);
			callEvent.mCallFunc = this.ShowUnLockStationsToast;
			UiSequence seq = UiSequence.CreateWithTwoActions(UiDelayTime.Create(2), callEvent);
			mUiBg.RunUiAction(seq);
		 }
		 else
		 {
		 	mBottomPad.mStationsLock.Show();
		 }
	}
	
	
	// 每次页面显示后，会调用一次.
	public override void ReFlashGiftList()
	{
		// The list is cleared and rebuilt on each call, so a button is never added twice. The
		// order of the checks below sets the order of the buttons.
		mRightPad.mGiftList.DelAllControl();
		if(PlayerInfoManager.Instance().IsLuckyBag())
			mRightPad.mGiftList.AddControl(mLuckyBagBtn); // 富豪钻饰
		if(PlayerInfoManager.Instance().IsHighCarBag2())
			mRightPad.mGiftList.AddControl(mHighCarGiftBtn);

        // The new-player gift is withheld while the player is still in the first-in-game state.
        if ( !PlayerInfoManager.Instance().GetIsFirstInGame() && PlayerInfoManager.Instance().IsSpringBag())
		    mRightPad.mGiftList.AddControl(mNewPlayerGiftBtn); // 飞跃特权礼包
		
		if(PlayerInfoManager.Instance().IsShowHighCarBag())
			mRightPad.mGiftList.AddControl(mCarGiftBtn); // 豪车礼包
		if(PlayerInfoManager.Instance().IsItemBag())
			mRightPad.mGiftList.AddControl(mItemGiftBtn);
		if(PlayerInfoManager.Instance().IsRoleBag())
			mRightPad.mGiftList.AddControl(mRoleGiftBtn);
		mRightPad.mGiftList.AutoCaclContainRect();
        
        // The content height is capped at mBotBgMaxHeight, and the extra background is shown only
        // when the capped height exceeds the offset. For example, height 150, max 120 and offset
        // 20 give h = 120, a visible background and a height of 140. An empty list gives h = 0 and
        // hides it when the offset is positive.
        float h = mRightPad.mGiftList.GetContainRect().height;
        h = Mathf.Min(h, mRightPad.mBotBgMaxHeight);
        mRightPad.mBotBg2.SetVisible(h > mRightPad.mBotBgOffset);
        mRightPad.mBotBg2.SetHeight(h + mRightPad.mBotBgOffset);
	}
	
	public override void ReFlashChest()
	{
		int cnt = (int)PlayerInfoManager.Instance().GetChestCount();
		string cntStr = cnt.ToString();
		// Counts above 99 are capped in text only, so 150 shows "99+". The visibility check still
		// uses the real count, so 0 hides both the label and its background.
		if (cnt > 99) cntStr = "99+";
		mExtentRightContainer.mChestCount.SetText(cntStr);
		mExtentRightContainer.mChestBg.SetVisible(cnt > 0);
		mExtentRightContainer.mChestCount.SetVisible(cnt > 0);
	}
	
	public override void ReFlashRaidTip()
	{
		// Label and background follow the same manager flag. ShowRaid clears that flag before
		// leaving the page.
		mRaidBg.SetVisible(HomeManager.Instance().IsShowRaidTip());
		mRaidTip.SetVisible(HomeManager.Instance().IsShowRaidTip());
	}

	public override void OnChangeProperty(int propType, int count)
	{
		// Only property type 5 is handled; every other type is ignored.
		switch (propType)
		{
			case 5:
				// Property type 5 is the chest count: its badge and the extend badge are refreshed.
				OnRefreshChest();
				break;	
		}
	}

	protected override void Tick(float deltaTime)
	{
	}

	
	/// <summary>
	/// The marker on the extend button is shown when any of the four counts is positive. For
	/// example, counts 0, 0, 0 and 1 (chest) still show it.
	/// </summary>
	private void RefreshExtendButtonMsg()
	{
		int achievementCount = (int)AchievementManager.Instance().GetCanAcceptCnt();
		int taskCount = (int)TaskManager.Instance().GetCanAcceptCnt();
		int activityCount = (int)ActivityManager.Instance().GetWaitAcceptCount();
		int chestCount = (int)PlayerInfoManager.Instance().GetChestCount();
		
		bool doShow = achievementCount > 0 || taskCount > 0 || activityCount > 0 || chestCount > 0;
		mExtendBg.SetVisible(doShow);
		mExtendLbl.SetVisible(doShow);
	}
	
	/// <summary>
	/// Compares the clicked button by reference against each known button; the first match wins,
	/// and an unknown button does nothing. Navigation cases hide this page and call ShowNextPage
	/// with this page's type.
	/// </summary>
	private void DoButtonAction(UiButton button)
	{
		if (button == mBottomPad.mGarageBtn)	 //商场 的车库入口
		{
			ShowGarage();
		}
		else if (button == mBottomPad.mDriverBtn)
		{
			this.ShowCharacter();
		}
		else if (button == mBottomPad.mRaidBtn)
		{
			ShowRaid();
		}
		else if (button == mBottomPad.mStationsBtn) //排行榜入口
		{
			if(IsStationsBtnActive())
				ShowStations();
			else
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1258));//功能尚未开放
		}
		else if (button == mExtentRightContainer.mFreeModeBtn)
		{
			this.ShowFreeMode();
		}
		else if (button == mBottomPad.mCareerBtn) //故事模式所在菜单
		{
			openStoryMenu();
		}
		else if (button == mExtentRightContainer.mChest)
		{
			ChestManager.Instance().ShowChestPage();
		}
		else if (button == mNewPlayerGiftBtn)
		{
			PlayerInfoManager.Instance().ShowSBInGarage();
		}
		else if (button == mCarGiftBtn)
		{
			//高级车入口改为成功购买豪车礼包可见
			if(PlayerInfoManager.Instance().IsShowHighCarBag())
			{
				// Availability is checked again at click time in case the list is out of date.
				// When CheatManager reports no confirmation for the given id, the order is placed
				// directly with false; otherwise a confirmation page opens. The other gift buttons
				// below follow the same pattern with their own ids.
				if(CheatManager.Instance().IsNoConfirm(20003))
					PlayerInfoManager.Instance().OrderCarBag(false);
				else
					PlayerInfoManager.Instance().ShowCarPage();
			}
		}
		else if (button == mHighCarGiftBtn)
		{
			if(PlayerInfoManager.Instance().IsHighCarBag2())
			{
				if(CheatManager.Instance().IsNoConfirm(20004))
					PlayerInfoManager.Instance().OrderHighCarBag(false);
				else
					PlayerInfoManager.Instance().ShowHighCarPage();
			}
		}
		else if (button == mItemGiftBtn)
		{
			if(PlayerInfoManager.Instance().IsItemBag()) //每日限购
			{
				if(CheatManager.Instance().IsNoConfirm(20002))
					PlayerInfoManager.Instance().OrderItemBag(false);
				else
					PlayerInfoManager.Instance().RemindItemBag();
			}
		}
		else if (button == mRoleGiftBtn)
		{
			if(PlayerInfoManager.Instance().IsRoleBag())
			{
				if(CheatManager.Instance().IsNoConfirm(20005))
					PlayerInfoManager.Instance().OrderRoleBag(false);
				else
					PlayerInfoManager.Instance().ShowGiftRoleBagPage();
			}
		}
		else if (button == mExtentRightContainer.mVIPBtn)
		{
			PurchaseManager.Instance().ShowPrivilege();
		}
		else if (button == mLuckyBagBtn)
		{
			if(PlayerInfoManager.Instance().IsLuckyBag())
			{
				if(CheatManager.Instance().IsNoConfirm(20006))
					PlayerInfoManager.Instance().OrderLuckyBag(false);
				else
					PlayerInfoManager.Instance().ShowGiftLuckyBagPage();
			}
		}
		else if (button == mExtentRightContainer.mMailBtn)
		{
			GamePusherManager.Instance().GameShowPushUnit();
		}
		else if (button == mExtentRightContainer.mPromoteBtn)
		{
			GamePusherManager.Instance().GameShowPushUnit();
		}
		else if (button == mExtentRightContainer.mActiveExchangeBtn)
		{
			UipActiveExchange page = (UipActiveExchange)Singleton<UiManager>.Instance().GetUiPage(typeof(UipActiveExchange));
			// The page is set up only if it exists and is not already visible, so a repeated click
			// does not set up an open page again.
			if (page && !page.IsVisible())
				page.SetupPage(string.Empty);
		}
		else if (button == mExtentRightContainer.mItemShop)
		{
			UipItemShop page = (UipItemShop)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemShop));
			if (page && !page.IsVisible()) page.ShowModal();
		}
		else if (button == mExtentDownContainer.mAchievementBtn)
		{
			// When the system is disabled, a warning dialog is shown instead of the page.
			if (AchievementManager.Instance().IsAchivSysDisable())
			{
				//测试渠道屏蔽
				CallSysDialog dialog = new CallSysDialog();
				dialog.mTitle = GameMessageManager.Instance().GetString(1132);
				dialog.mOKText = GameMessageManager.Instance().GetString(1020);
				dialog.mText = GameMessageManager.Instance().GetString(1207);
				SystemCaller.Instance().CreateWarningDialog(dialog);
			}
			else
			{
				UipAchievement page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipAchievement)) as UipAchievement;
				// The car view is hidden before the page opens, and this page is passed as the
				// hide callback; OnPageHidden later restores the car view.
				if (page){ mCarView.Hide(); page.ShowWithCallback (this); }
			}
		}
		else if (button == mExtentDownContainer.mMissionBtn)
		{
			if (TaskManager.Instance().IsTaskSysDisable())
			{
				//测试渠道屏蔽
				CallSysDialog dialog = new CallSysDialog();
				dialog.mTitle = GameMessageManager.Instance().GetString(1132);
				dialog.mOKText = GameMessageManager.Instance().GetString(1020);
				dialog.mText = GameMessageManager.Instance().GetString(1208);
				SystemCaller.Instance().CreateWarningDialog(dialog);
			}
			else
			{
				UipTask page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTask)) as UipTask;
				if (page) page.ShowModal();
			}
		}
		else if (button == mExtentDownContainer.mActivityBtn)
		{
			ActivityManager.Instance().RequestAndShowActivity(this);
		}
		else if (button == mRightPad.mCustomService.mSendCustomServiceBtn)
		{
			UipCustomService page = (UipCustomService)Singleton<UiManager>.Instance().GetUiPage(typeof(UipCustomService));
			if (page && !page.IsVisible())
				page.SetupPage(string.Empty);
		}
		else if (button == mExtentRightContainer.mSignIn)
		{
			UipMouthSignIn page = (UipMouthSignIn)Singleton<UiManager>.Instance().GetUiPage(typeof(UipMouthSignIn));
			if (page && !page.IsVisible())
			{
				// Registering this page as the hide callback lets OnPageHidden and OnPageShowed
				// manage the car view around the sign-in page.
				page.SetPageHideCallBack(this);
				page.ShowModal();
			}
		}
		else if (button == mBottomPad.mPetBtn)
		{
			if (IsPetBtnActive())
			{
				this.Hide();
				Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipPetMain");
			}
			else
			{
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1257));//功能尚未开放
			}
		}
		else if (button == mExtendBtn) // 是否是展开状态.
		{
			// Expanding rotates the button to 135 over 0.1 s and plays the containers' show
			// animations; collapsing reverses both and rotates back to 0.
			if(mIsExtend == false)
			{
				mExtendBtn.RunUiAction(UiRotateTo.Create(0.1f, 135));
				mExtentRightContainer.ShowAnimation();
				mExtentDownContainer.ShowAnimation();
				
				mIsExtend = true;
			}
			else
			{
				mExtendBtn.RunUiAction(UiRotateTo.Create(0.1f, 0));
				mExtentRightContainer.HideAnimation();
				mExtentDownContainer.HideAnimation();
				
				mIsExtend = false;
			}
		}
	}
	
	void openStoryMenu()
	{
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipStory");
		this.Hide();
		
		// Moves the tutorial from step 19 to 20 only when the mask is visible at step 19. That is
		// the step where OnTutorialAction points the mask at "GotoStroy".
		if (PlayerInfoManager.Instance().GetIsFirstInGame() 
    		&& TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible()
    		&& TutorialMaskManager.Instance().GetCurrStep() == 19)
    	{
    		TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
    		TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
    		TutorialMaskManager.Instance().GoOnTutorial(20);
    	}
	}
	
	public override void ShowGarage()
	{
		ShowGarage(null);
	}

	/// <summary>
	/// The same mask handling as openStoryMenu, for step 13 (where the mask points at "CarShop"),
	/// which moves on to 14.
	/// </summary>
	public override void ShowGarage(string msg)
	{
		this.Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipCarShop");

		if (PlayerInfoManager.Instance().GetIsFirstInGame()
					&& TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible()
					&& TutorialMaskManager.Instance().GetCurrStep() == 13)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
			TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
			TutorialMaskManager.Instance().GoOnTutorial(14);
		}
	}
	
	public override void ShowRaid()
	{
		// Clearing the flag first means the next ReFlashRaidTip hides the raid tip.
		HomeManager.Instance().SetShowRaidTip(false);
		
		this.Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipRaid");
	}
	
	public override void ShowCharacter()
	{
		this.Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipCharacter");
	}
	
	public override void ShowPetShop()
	{
		this.Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipPetShop");
	}
	
	public override void ShowStations()
	{
		this.Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipStations");
	}
	
	public override void ShowFreeMode()
	{
		this.Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipFreeMatch");
	}
	
	private void HideAllBotButton()
	{
	}
	
	private void HideAllPage(UiPage page)
	{
	}
	
	protected override void OnPageDestroy()
	{
		mCarView.Destroy();
	}
	
	public override void OnChangeWallet(int curValue)
	{
		//钻石变化
	}
	
	public override void OnChangeGem(int curValue)
	{ 
		//趣币变化
	}
	
	public override void OnExchangeGoldSuccess(int curValue) {}

	public override void OnExchangeGoldFail() {}
	
	/// <summary>
	/// Unlike OnAchieveAccepted, a finished achievement may also pop an achievement or task window
	/// through CheckAutoShowUI.
	/// </summary>
	public override void OnAchieveFinished(uint id)
	{
		int cnt = (int)AchievementManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mAchievementCount.SetText(cnt.ToString());
		mExtentDownContainer.mAchievementCount.SetVisible(cnt > 0);
		mExtentDownContainer.mAchievementCountBg.SetVisible(cnt > 0);
		
		CheckAutoShowUI();
		
		RefreshExtendButtonMsg();
	}

	public override void OnAchieveAccepted(uint id)
	{
		int cnt = (int)AchievementManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mAchievementCount.SetText(cnt.ToString());
		mExtentDownContainer.mAchievementCount.SetVisible(cnt > 0);
		mExtentDownContainer.mAchievementCountBg.SetVisible(cnt > 0);
		
		RefreshExtendButtonMsg();
	}

	public override void OnTaskFinished(uint id)
	{
		int cnt = (int)TaskManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mMissionCount.SetText(cnt.ToString());
		mExtentDownContainer.mMissionCount.SetVisible(cnt > 0);
		mExtentDownContainer.mMissionCountBg.SetVisible(cnt > 0);
		
		CheckAutoShowUI();
		
		RefreshExtendButtonMsg();
	}

	public override void OnTaskAccepted(uint id)
	{
		int cnt = (int)TaskManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mMissionCount.SetText(cnt.ToString());
		mExtentDownContainer.mMissionCount.SetVisible(cnt > 0);
		mExtentDownContainer.mMissionCountBg.SetVisible(cnt > 0);
		
		RefreshExtendButtonMsg();
	}

	/// <summary>
	/// The badge is reset to 0 and hidden directly, without asking TaskManager for a count.
	/// </summary>
	public override void OnTaskOverDue()
	{
		mExtentDownContainer.mMissionCount.SetText("0");
		mExtentDownContainer.mMissionCount.SetVisible(false);
		mExtentDownContainer.mMissionCountBg.SetVisible(false);
		
		RefreshExtendButtonMsg();
	}
	
	public override void OnTutorialAction(int step)
	{
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			string textNeed = string.Empty;
			
			// Steps 13 and 19 point the mask at the garage and story controls, whose clicks
			// advance the tutorial in ShowGarage and openStoryMenu. Step 18 opens the talk page
			// and gives 19 as the following step.
			if (step == 13)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(this.GetControl("CarShop"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("CarShop"));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
			}
			else if (step == 18)
			{
				mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
				textNeed = GameMessageManager.Instance().GetString(1179);
				mTalkTutorial.SetupPage(textNeed, 19);
			}
			else if (step == 19)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(this.GetControl("GotoStroy"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("GotoStroy"));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
			}	
		}
	}
	
	public override void CheckAutoShowUI()
	{
		// The achievement window takes precedence, so at most one window pops per call.
		if (AchievementManager.Instance().CheckIFPopAchivUI())
		{
			AchievementManager.Instance().PopAchivUI();
		}
		else if (TaskManager.Instance().CheckIFPopTaskUI())
		{
			TaskManager.Instance().PopTaskUI();
		}
	}
	
	public override void OnPageHidden()
	{
		// As OnShow, the car view is shown only for a car the player owns.
		if (GarageManager.Instance().IsBuyCar(mSelecetCarId))
			mCarView.Show();
	}
	
	/// <summary>
	/// Another page was shown over this one, so the car view is hidden until that page reports it
	/// was hidden.
	/// </summary>
	public override void OnPageShowed()
	{
		mCarView.Hide();	
	}
	
	public override void OnRefreshChest()
	{
		ReFlashChest();
		
		RefreshExtendButtonMsg();
	}
	
	public override void OnUploadPhoneNum(){}
	public override void OnGiveUpUploadPhoneNum(){}
	
	public override void OnActivityAccepted(ActivityUnit unit){}
	/// <summary>
	/// Uses the count passed in rather than querying ActivityManager. A count of 0 hides both the
	/// label and its background.
	/// </summary>
	public override void OnActivityRefreshed(uint waitAcptCnt)
	{
		if (waitAcptCnt > 0)
		{
			mExtentDownContainer.mActivityCnt.Show();
			mExtentDownContainer.mActivityBg.Show();
			mExtentDownContainer.mActivityCnt.SetText(waitAcptCnt.ToString());
		}
		else
		{
			mExtentDownContainer.mActivityCnt.Hide();
			mExtentDownContainer.mActivityBg.Hide();
		}
		
		RefreshExtendButtonMsg();
	}
}
