/*
 * Achievement dialog that rebuilds a scrolling list of achievement rows from AchievementManager
 * each time it is shown and removes them when hidden. OnShow builds the rows, plays fade and
 * scale-in animations and registers for achievement notifications. The close button starts the
 * matching hide animations, and AnimCallBack closes the modal when the "Hide" animation reports
 * back. While registered, finish and accept notifications refresh the counters, and an accept also
 * moves the affected row. An optional IPageHideCallback passed to ShowWithCallback is told when
 * the page hides.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class UipAchievement : UiDialog, IAchievement
{
	public UiBox mBG;

	public UiBox mPanel;

	public UiBox mTitleLeft;

	public UiBox mTitleRight;

	public UiBox mBarRight;

	public UiNumber mFinishNum;

	public UiBox mLine;

	public UiNumber mTotalNum;

	public UiButton mCloseBtn;

	public UiScrollList mAchivList;

	public UiAchievement mAchvElem;

	/// <summary>
	/// Set by ShowWithCallback and cleared right after OnHide calls it, so it fires at most once
	/// per show.
	/// </summary>
	private IPageHideCallback mPageCallback;

	public override void Init()
	{
	}

	public override void CreateChild()
	{
		((UiPage)this).AddControl((UiControl)(object)this.mBG);
		((UiPage)this).AddControl((UiControl)(object)this.mPanel);
		((UiPage)this).AddControl((UiControl)(object)this.mTitleLeft);
		((UiPage)this).AddControl((UiControl)(object)this.mTitleRight);
		((UiPage)this).AddControl((UiControl)(object)this.mBarRight);
		((UiPage)this).AddControl((UiControl)(object)this.mFinishNum);
		((UiPage)this).AddControl((UiControl)(object)this.mLine);
		((UiPage)this).AddControl((UiControl)(object)this.mTotalNum);
		((UiPage)this).AddControl((UiControl)(object)this.mCloseBtn);
		((UiPage)this).AddControl((UiControl)(object)this.mAchivList);
	}

	public override void ShowWithCallback(IPageHideCallback pageCallback)
	{
		this.mPageCallback = pageCallback;
		((UiDialog)this).ShowModal();
	}

	public override void OnShow()
	{
		UipAchievement uipAchievement = this;
		// Rows are built fresh on every show. OnHide removes them with DelAllControl, so rows do
		// not pile up across shows.
		uipAchievement.CreateAchieveUI();
		UiPageAnimationManager.AnimInfo anim = null;
		anim = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn((UiPage)this, "Show", UiPageAnimationManager.EaseType.linear);
		anim.mDependsTime = false;
		// BeginHide mirrors these scale values: 80,60,30,30 here versus 30,30,80,60 there.
		anim = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup((UiPage)this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		anim.mDependsTime = false;
		// OnHide removes this registration, so OnAchieveFinished and OnAchieveAccepted are tied to
		// the dialog being shown.
		AchievementManager.Instance().RegisterNotify((IAchievement)this);
	}

	public override void OnHide()
	{
		this.mAchivList.DelAllControl();
		AchievementManager.Instance().UnRegisterNotify((IAchievement)this);
		if (this.mPageCallback != null)
		{
			this.mPageCallback.OnPageHidden();
			this.mPageCallback = null;
		}
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		// Only the hide animation completes the close; the "Show" callback is ignored. Alpha is
		// put back to 1 after the fade-out so the next show does not start faded.
		if (animInfo.mAnimName == "Hide")
		{
			((UiDialog)this).CloseModal();
			((UiPage)this).SetAlpha(1f);
			AchievementManager.Instance().ResetPopAchivUI();
			// CheckAutoShowUI runs only when the current game controller is a GCStandaloneMain.
			// With any other controller, nothing follows the close.
			GCStandaloneMain gameCtrl = (object)Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() as GCStandaloneMain;
			if (gameCtrl != null)
			{
				gameCtrl.CheckAutoShowUI();
			}
		}
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo anim = null;
		anim = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut((UiPage)(object)this, "Hide", UiPageAnimationManager.EaseType.linear);
		anim.mDependsTime = false;
		anim = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup((UiPage)(object)this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		anim.mDependsTime = false;
	}

	/// <summary>
	/// The close button goes to BeginHide. Any other button is passed to the UiAchievement row that
	/// contains it; a button whose parent is not a row is ignored. The result is always false.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		UipAchievement uipAchievement = this;
		if (RuntimeServices.EqualityOperator((object)button, (object)uipAchievement.mCloseBtn))
		{
			uipAchievement.BeginHide();
		}
		else
		{
			UiAchievement achieveUi = (object)button.GetParentCtrl() as UiAchievement;
			if (achieveUi != null)
			{
				achieveUi.DoButtonAction(button);
			}
		}
		return false;
	}

	private void CreateAchieveUI()
	{
		float posY = 0f;
		AchievementManager mgr = AchievementManager.Instance();
		Dictionary<uint, Achievement>.ValueCollection values = mgr.GetAchievementDic().Values;
		List<Achievement> finishedList = new List<Achievement>();
		List<Achievement> otherList = new List<Achievement>();
		List<Achievement> acceptedList = new List<Achievement>();
		// Sorts achievements into three buckets by state and drops null entries.
		foreach (Achievement item in values)
		{
			Achievement achievement = item;
			if (achievement == null)
			{
				continue;
			}
			if (achievement.mState == EAchvState.State_Finish)
			{
				finishedList.Add(achievement);
				continue;
			}
			if (achievement.mState == EAchvState.State_Accepted)
			{
				acceptedList.Add(achievement);
				continue;
			}
			otherList.Add(achievement);
		}
		// finishedList becomes the display order: finished first, then all other states, then
		// accepted. Each group keeps the dictionary's enumeration order.
		finishedList.AddRange((IEnumerable<Achievement>)otherList);
		finishedList.AddRange((IEnumerable<Achievement>)acceptedList);
		foreach (Achievement item2 in finishedList)
		{
			Achievement achievement = item2;
			AchievementCfg achivCfg = mgr.GetAchivCfg(achievement.mID);
			if (achievement == null || achivCfg == null)
			{
				continue;
			}
			// A row is shown for Unlock or Finish. An Accepted achievement is shown only when its
			// config has mNextAchvID 0, the end of its chain. Every other state is skipped.
			if (achievement.mState != EAchvState.State_Unlock && achievement.mState != EAchvState.State_Finish)
			{
				if (achivCfg.mNextAchvID != 0 || achievement.mState != EAchvState.State_Accepted)
				{
					continue;
				}
			}
			// Each row is a copy of the mAchvElem template stacked under the previous one. posY
			// advances only for shown rows, so with a template height of 100 three rows sit at 0,
			// 100 and 200.
			UiAchievement achieveUi = new UiAchievement(this.mAchvElem);
			string nameText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1186), new string[1] { achivCfg.mName });
			string stepText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1187), new uint[2]
			{
				mgr.GetAchieveStep((int)achievement.mID),
				mgr.GetAchieveCntByType(achievement.mType)
			});
			((UiControl)(object)achieveUi).SetPos(0f, posY);
			posY += ((UiControl)(object)this.mAchvElem).GetHeight();
			// The name line is message 1186 filled with the config name, followed by message 1187
			// filled with the current step and the count for this achievement type.
			achieveUi.SetName(RuntimeServices.op_Addition(nameText, stepText));
			achieveUi.SetContent(achivCfg.mContent);
			achieveUi.SetStar(achivCfg.mStarCnt);
			achieveUi.SetAchivState((int)achievement.mFinishCnt, (int)achievement.mTotalCnt);
			// The diamond reward is shown when it is positive; otherwise the gold reward is shown,
			// even if it is zero.
			if ((int)achivCfg.mDiamondReward > 0)
			{
				achieveUi.SetReward(ECurrencyType.CT_Diamond, achivCfg.mDiamondReward);
			}
			else
			{
				achieveUi.SetReward(ECurrencyType.CT_GoldCoin, achivCfg.mGoldReward);
			}
			((UiControl)(object)achieveUi).SetUserData((int)achievement.mID);
			// Only finished achievements get an accept option. The got flag marks an accepted
			// achievement at the end of its chain.
			achieveUi.SetCanAccept(achievement.mState == EAchvState.State_Finish);
			achieveUi.SetAchivGotFlag(achievement.mState == EAchvState.State_Accepted && (int)achivCfg.mNextAchvID <= 0);
			this.mAchivList.AddControl((UiControl)(object)achieveUi);
		}
		// The list's containing rect is recalculated once, after every row has been added.
		this.mAchivList.AutoCaclContainRect();
		this.mTotalNum.SetCurValue((int)mgr.GetTotalAchieveCnt());
		this.mFinishNum.SetCurValue((int)mgr.GetFinishAchieveCnt());
		finishedList.Clear();
		otherList.Clear();
	}

	private void ResortAchieveUI(uint id)
	{
		AchievementManager achievementManager = AchievementManager.Instance();
		AchievementCfg achivCfg = achievementManager.GetAchivCfg(id);
		if (achivCfg != null)
		{
			Achievement achivFromBag = achievementManager.GetAchivFromBag(achivCfg.mNextAchvID);
			// Nothing moves when the next achievement in the chain is already Finished.
			if (achivFromBag == null || achivFromBag.mState != EAchvState.State_Finish)
			{
				List<UiControl> childList = this.mAchivList.GetChildList();
				UiAchievement target = null;
				int posY = 0;
				bool placed = false;
				// Every child of the list is treated as a UiAchievement row.
				foreach (UiControl item in childList)
				{
					UiAchievement achieveUi = (object)item as UiAchievement;
					EAchvDataType achivDataType = achieveUi.GetAchivDataType();
					// The row whose data type matches the config type becomes the target, and its
					// Y becomes the first free slot. If several rows match, the last one wins.
					if ((uint)achivDataType == achivCfg.mType)
					{
						target = achieveUi;
						posY = (int)((UiControl)(object)achieveUi).GetY();
					}
					else if (target != null)
					{
						// Rows after the target move up one slot each until the first accepted
						// row, and the target takes the slot before it. For example, target A at
						// 0, B at 100 and accepted C at 200 give B at 0 and A at 100.
						if (achieveUi.IsAchivAccepted())
						{
							((UiControl)(object)target).SetY((float)posY);
							placed = true;
							break;
						}
						((UiControl)(object)achieveUi).SetY((float)posY);
						posY = (int)(posY + ((UiControl)(object)achieveUi).GetHeight());
					}
				}
				// With no accepted row after the target, the target goes to the slot after the
				// last row that moved up.
				if (target != null && !placed)
				{
					((UiControl)(object)target).SetY((float)posY);
				}
			}
		}
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		UipAchievement uipAchievement = this;
		if (type == 0)
		{
			uipAchievement.DoButtonAction((UiControl)(object)button);
		}
	}

	/// <summary>
	/// On finish only the counters change; rows keep their places until the next show or an accept.
	/// </summary>
	public virtual void OnAchieveFinished(uint id)
	{
		AchievementManager achievementManager = AchievementManager.Instance();
		this.mTotalNum.SetCurValue((int)achievementManager.GetTotalAchieveCnt());
		this.mFinishNum.SetCurValue((int)achievementManager.GetFinishAchieveCnt());
	}

	public virtual void OnAchieveAccepted(uint id)
	{
		AchievementManager achievementManager = AchievementManager.Instance();
		this.mTotalNum.SetCurValue((int)achievementManager.GetTotalAchieveCnt());
		this.mFinishNum.SetCurValue((int)achievementManager.GetFinishAchieveCnt());
		// The counters are refreshed before the row is moved.
		this.ResortAchieveUI(id);
	}
}
