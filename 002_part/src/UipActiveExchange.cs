/*
 * Modal dialog for redeeming a code. The code label opens a system edit dialog, the submitted text
 * is cleaned and checked, and the exchange button passes the label's text to
 * ActiveExChangeManager.DoExchange. SetupPage shows the dialog modally; the cancel button plays
 * the hide animations, and AnimCallBack hides the page when "Hide" finishes.
 */
using Boo.Lang.Runtime;

[System.Serializable]
public class UipActiveExchange : UiDialogIReadyGo
{
	public UiBox mBg;

	public UiBox mTitleBg;

	public UiBox mTitle;

	public UiLabel mText;

	public UiLabelButton mCdkey;

	public UiLabel mTips;

	public UiLabel mBtmInfo;

	public UiButton mCancel;

	public UiBoxButton mExchangeBtn;

	public override void CreateChild()
	{
		((UiPage)this).AddControl((UiControl)(object)this.mBg);
		((UiPage)this).AddControl((UiControl)(object)this.mTitleBg);
		((UiPage)this).AddControl((UiControl)(object)this.mTitle);
		((UiPage)this).AddControl((UiControl)(object)this.mCdkey);
		((UiPage)this).AddControl((UiControl)(object)this.mText);
		((UiPage)this).AddControl((UiControl)(object)this.mTips);
		((UiPage)this).AddControl((UiControl)(object)this.mBtmInfo);
		((UiPage)this).AddControl((UiControl)(object)this.mCancel);
		((UiPage)this).AddControl((UiControl)(object)this.mExchangeBtn);
	}

	public override void OnShow()
	{
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn((UiPage)(object)this, "Show", UiPageAnimationManager.EaseType.linear);
		Singleton<UiPageAnimationManager>.Instance().AnimScalePopup((UiPage)(object)this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
	}

	public override void OnHide()
	{
	}

	public override void SetupPage(string str)
	{
		((UiDialogIReadyGo)this).ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		UipActiveExchange uipActiveExchange = this;
		if (type == 0)
		{
			uipActiveExchange.DoButtonAction(button);
		}
	}

	private void DoButtonAction(UiButton button)
	{
		UipActiveExchange uipActiveExchange = this;
		if (RuntimeServices.EqualityOperator((object)button, (object)uipActiveExchange.mCancel))
		{
			uipActiveExchange.BeginHide();
		}
		else if (RuntimeServices.EqualityOperator((object)button, (object)uipActiveExchange.mCdkey))
		{
			uipActiveExchange.InputCdkey();
		}
		else if (RuntimeServices.EqualityOperator((object)button, (object)uipActiveExchange.mExchangeBtn))
		{
			// Sends the label's current text, as last stored by OnSubmitCdkey.
			ActiveExChangeManager.Instance().DoExchange(uipActiveExchange.mCdkey.mContext.GetText());
		}
	}

	private void InputCdkey()
	{
		CallSysDialog dialog = new CallSysDialog();
		dialog.mTitle = GameMessageManager.Instance().GetString(1222);
		dialog.mText = this.mCdkey.mContext.GetText();
		dialog.mEditChangeCallBack = OnSubmitCdkey;
		// The 30 passed here matches the 30-character limit checked in OnSubmitCdkey.
		SystemCaller.Instance().CreateEditDialog(dialog, 30);
	}

	private bool OnSubmitCdkey(string str)
	{
		// Newlines and spaces are removed before the check, so "AB 12\n" becomes "AB12".
		str = str.Replace("\n", string.Empty);
		str = str.Replace(" ", string.Empty);
		// A code that is empty or longer than 30 characters after cleaning shows message 1217; a
		// valid code clears the tip. Either way the text is stored and true is returned.
		if (string.IsNullOrEmpty(str) || str.Length > 30)
		{
			this.mTips.SetText(GameMessageManager.Instance().GetString(1217));
		}
		else
		{
			this.mTips.SetText(string.Empty);
		}
		this.mCdkey.SetText(str);
		return true;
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
}
