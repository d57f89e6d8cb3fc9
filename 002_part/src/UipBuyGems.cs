/*
 * Shop dialog with two tabs, a gem pad and a money pad, switched by the two title buttons.
 * CreateChild tags each gem item with an IAP code from GemCfgManager and opens the gem tab. OnShow
 * refreshes the page, animates it in and registers for wallet and purchase notifications, which
 * OnHide removes. OnButtonClick routes clicks to cancel, privilege, tab switching, the warning
 * text, the month card, gem items and recharge items. Gem and recharge items send an order through
 * WalletManager and start the hide animation.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class UipBuyGems : UiDialogIReadyGo, IPurchase, IWallet
{
	private readonly int ITEM_MAX;

	private readonly int GEM_CODE_MAX;

	public UiBox mBg;

	public UiBox mTitleBg;

	public UiBox mTitle;

	public UiButton mGemTitleBtn;

	public UiButton mMoneyTitleBtn;

	public UiBuyGem mBuyGemItem;

	public UiButton mCancelBtn;

	public UiBoxButton mPrivilegeBtn;

	public BuyGemPad mBuyGemPad;

	public BuyMoneyPad mBuyMoneyPad;

	public float mItemStartX;

	public float mItemEndX;

	public Texture2D mTitleTex1;

	public Texture2D mTitleTex2;

	public UipBuyGems()
	{
		this.ITEM_MAX = 7;
		this.GEM_CODE_MAX = 10007;
		this.mItemStartX = 152f;
		this.mItemEndX = 900f;
	}

	public override void CreateChild()
	{
		((UiPage)this).AddControl((UiControl)(object)this.mBg);
		((UiPage)this).AddControl((UiControl)(object)this.mGemTitleBtn);
		((UiPage)this).AddControl((UiControl)(object)this.mMoneyTitleBtn);
		((UiPage)this).AddControl((UiControl)(object)this.mCancelBtn);
		((UiPage)this).AddControl((UiControl)(object)this.mBuyGemItem);
		((UiPage)this).AddControl((UiControl)(object)this.mBuyGemPad);
		((UiPage)this).AddControl((UiControl)(object)this.mBuyMoneyPad);
		// Initialize runs before the config list is read. The loop needs at least as many valid
		// configs as gem items, and assigns them in reverse order: with 4 items, config 0 goes to
		// item 3 and config 3 to item 0.
		GemCfgManager.Instance().Initialize();
		List<GemCfg> cfgList = GemCfgManager.Instance().GetValidCfgList();
		UiBuyGem[] gemItems = this.mBuyGemPad.mBuyGemItem;
		int lastIndex = gemItems.Length - 1;
		for (int i = 0; i <= lastIndex; i++)
		{
			GemCfg cfg = cfgList[i];
			((UiControl)(object)gemItems[lastIndex - i]).SetUserData((int)cfg.mIAPCode);
		}
		cfgList.Clear();
		// The page starts on the gem tab after every CreateChild.
		this.switchToGemPad();
	}

	public override void Init()
	{
	}

	public override void OnShow()
	{
		UipBuyGems uipBuyGems = this;
		uipBuyGems.RefreshGems();
		UiPageAnimationManager.AnimInfo anim = null;
		anim = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn((UiPage)this, "Show", UiPageAnimationManager.EaseType.linear);
		anim.mDependsTime = false;
		anim = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup((UiPage)this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		anim.mDependsTime = false;
		WalletManager.Instance().RegisterNotify((IWallet)this);
		PurchaseManager.Instance().RegisterNotify((IPurchase)this);
	}

	public override void OnHide()
	{
		WalletManager.Instance().UnRegisterNotify((IWallet)this);
		PurchaseManager.Instance().UnRegisterNotify((IPurchase)this);
	}

	/// <summary>
	/// The active tab's title button is disabled and the other is enabled, so only the inactive tab
	/// can be clicked.
	/// </summary>
	public override void switchToGemPad()
	{
		((UiControl)(object)this.mGemTitleBtn).Enable(false);
		((UiControl)(object)this.mMoneyTitleBtn).Enable(true);
		((UiControl)(object)this.mBuyGemPad).SetVisible(true);
		((UiControl)(object)this.mBuyMoneyPad).SetVisible(false);
	}

	public override void switchToMoneyPad()
	{
		((UiControl)(object)this.mGemTitleBtn).Enable(true);
		((UiControl)(object)this.mMoneyTitleBtn).Enable(false);
		((UiControl)(object)this.mBuyGemPad).SetVisible(false);
		((UiControl)(object)this.mBuyMoneyPad).SetVisible(true);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		UipBuyGems uipBuyGems = this;
		if (type != 0)
		{
			return;
		}
		if (RuntimeServices.EqualityOperator((object)button, (object)uipBuyGems.mCancelBtn))
		{
			uipBuyGems.BeginHide();
		}
		else if (RuntimeServices.EqualityOperator((object)button, (object)uipBuyGems.mPrivilegeBtn))
		{
			PurchaseManager.Instance().ShowPrivilege();
		}
		else if (RuntimeServices.EqualityOperator((object)button, (object)uipBuyGems.mGemTitleBtn))
		{
			uipBuyGems.switchToGemPad();
		}
		else if (RuntimeServices.EqualityOperator((object)button, (object)uipBuyGems.mMoneyTitleBtn))
		{
			uipBuyGems.switchToMoneyPad();
		}
		else if (RuntimeServices.EqualityOperator((object)button, (object)uipBuyGems.mBuyGemPad.mWarningBtn))
		{
			UipTextDialog textDialog;
			// The text dialog is set up only when it exists and is not already visible, so
			// repeated clicks do not set it up again.
			if ((Object)(textDialog = (UipTextDialog)(object)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTextDialog))) != (Object)null && !((UiPage)textDialog).IsVisible())
			{
				CallSysDialog dialog = new CallSysDialog();
				dialog.mTitle = GameMessageManager.Instance().GetString(1306);
				dialog.mText = GameMessageManager.Instance().GetString(1307);
				textDialog.SetupDialog(dialog);
			}
		}
		else
		{
			// The monthly card button orders the month card, IAP 10005.
			if (RuntimeServices.EqualityOperator((object)button, (object)uipBuyGems.mBuyGemPad.mBuyMouthCard.mClickBtn))
			{
				WalletManager.Instance().PurchaseOrderGem(10005);
				return;
			}
			// Each gem item reports whether the click was its own. The first match orders that
			// item's stored IAP code and hides the page.
			UiBuyGem[] gemItems = uipBuyGems.mBuyGemPad.mBuyGemItem;
			int i = 0;
			int count;
			for (count = gemItems.Length; i < count; i++)
			{
				UiBuyGem gemItem = gemItems[i];
				if (gemItem.OnButtonClick(button))
				{
					WalletManager.Instance().PurchaseOrderGem(((UiControl)(object)gemItem).GetUserData());
					uipBuyGems.BeginHide();
					break;
				}
			}
			// The recharge loop runs after the gem loop whether or not a gem item matched. index
			// counts along with j: item 0 exchanges 10006, 1 exchanges 10005, 2 exchanges 10004, 3
			// exchanges 10003 and 4 exchanges 10002. A matched item past index 4 sends nothing but
			// still hides the page.
			int index = 0;
			int j = 0;
			UiRecharge[] rechargeItems = uipBuyGems.mBuyMoneyPad.mRechargeItem;
			for (int rechargeCount = rechargeItems.Length; j < rechargeCount; j++)
			{
				if (rechargeItems[j].DoButtonAction((UiControl)button))
				{
					if (index == 4)
					{
						WalletManager.Instance().ExChangeGoldMeal(10002);
					}
					else if (index == 3)
					{
						WalletManager.Instance().ExChangeGoldMeal(10003);
					}
					else if (index == 2)
					{
						WalletManager.Instance().ExChangeGoldMeal(10004);
					}
					else if (index == 1)
					{
						WalletManager.Instance().ExChangeGoldMeal(10005);
					}
					else if (index == 0)
					{
						WalletManager.Instance().ExChangeGoldMeal(10006);
					}
					uipBuyGems.BeginHide();
					break;
				}
				index++;
			}
		}
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		// Alpha is put back to 1 after the fade-out so the next show does not start faded.
		if (animInfo.mAnimName == "Hide")
		{
			((UiDialogIReadyGo)this).Hide();
			((UiPage)this).SetAlpha(1f);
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

	private void RefreshGems()
	{
		UipBuyGems uipBuyGems = this;
		uipBuyGems.SetBonusIsShow(WalletManager.Instance().CanFristPurchase());
	}

	private void SetBonusIsShow(bool visible)
	{
	}

	public virtual void OnChangeWallet(int curValue)
	{
	}

	/// <summary>
	/// A gem change runs RefreshGems again, which re-reads CanFristPurchase.
	/// </summary>
	public virtual void OnChangeGem(int curValue)
	{
		UipBuyGems uipBuyGems = this;
		uipBuyGems.RefreshGems();
	}

	public virtual void OnExchangeGoldSuccess(int curValue)
	{
	}

	public virtual void OnExchangeGoldFail()
	{
	}

	public virtual void onPurchaseSuccessed(int type)
	{
		// Only code 10005, the monthly card, is handled here; other purchase types change nothing
		// on this page.
		if (type == 10005)
		{
			Singleton<MonthCardManager>.Instance().buyMounthCard();
			this.mBuyGemPad.mBuyMouthCard.RefreshUI();
			SystemCaller.Instance().CreateToast("购买月卡成功!", 2, 3000);
		}
	}

	public virtual void onPurchaseFailed()
	{
	}
}
