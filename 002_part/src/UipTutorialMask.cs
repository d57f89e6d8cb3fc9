/*
 * Tutorial overlay that points a floating arrow at a guest control and can show a
 * control-direction help screen. SetArrowPoint places the arrow above the control and records its
 * base Y, and DrawPage bobs the arrow upward from there. ShowCtrlDirectionTutorial swaps the arrow
 * for the help pictures and the action button. A click closes the help only after about a second
 * of repaint time; it then hides the page and sets Time.timeScale back to 1.
 */
using UnityEngine;

[System.Serializable]
public class UipTutorialMask : UiPage
{
	public UiBox mArrow;

	public UiLabel mTipsContent;

	public UiBox mCtrlPic;

	public UiBox mPropTip;

	public UiBox mShiftTip;

	public UiButton mActionBtn;

	public bool mArrowFloatAble;

	public int mArrowFloatRange;

	public float mArrowFloatSpeed;

	public int mArrowFloatOrigY;

	private float mTime;

	private bool mDelayCtrl;

	private float mDelayTimePass;

	public UipTutorialMask()
	{
		this.mArrowFloatAble = true;
		this.mArrowFloatRange = 40;
		this.mArrowFloatSpeed = 0.5f;
	}

	public override void CreateChild()
	{
		((UiPage)this).AddControl((UiControl)(object)this.mArrow);
		((UiPage)this).AddControl((UiControl)(object)this.mTipsContent);
		((UiPage)this).AddControl((UiControl)(object)this.mCtrlPic);
		((UiPage)this).AddControl((UiControl)(object)this.mPropTip);
		((UiPage)this).AddControl((UiControl)(object)this.mShiftTip);
		((UiPage)this).AddControl((UiControl)(object)this.mActionBtn);
		((UiControl)(object)this.mActionBtn).Hide();
	}

	public override void OnShow()
	{
		this.mTime = 0f;
	}

	public override void OnHide()
	{
		this.mTipsContent.SetText(" ");
		((UiControl)(object)this.mTipsContent).Hide();
	}

	protected override void DrawPage(UiRenderState renderState)
	{
		base.DrawPage(renderState);
		// mTime grows by 0.01 per DrawPage call, not per second, so the bob speed follows the draw
		// rate. With range 40 and speed 0.5, PingPong stays in 0..0.5, so the arrow rises up to 20
		// px above mArrowFloatOrigY.
		float time = this.mTime + 0.01f;
		this.mTime = time;
		if (this.mArrowFloatAble && this.mArrow != null && ((UiControl)(object)this.mArrow).IsVisible())
		{
			int arrowY = (int)((float)this.mArrowFloatOrigY - (float)this.mArrowFloatRange * Mathf.PingPong(this.mTime, this.mArrowFloatSpeed));
			((UiControl)(object)this.mArrow).SetY((float)arrowY);
		}
		// The delay advances only on Repaint events, adding fixedDeltaTime each time. Once it
		// passes 1, OnButtonClick accepts the click.
		if (Event.current.type == EventType.Repaint && this.mDelayCtrl)
		{
			float timePass = this.mDelayTimePass + Time.fixedDeltaTime;
			this.mDelayTimePass = timePass;
			if (this.mDelayTimePass > 1f)
			{
				this.mDelayCtrl = false;
				this.mDelayTimePass = 0f;
			}
		}
	}

	protected override void Tick(float deltaTime)
	{
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
		{
			return;
		}
		// Clicks are ignored unless the help picture is showing and the delay has run out.
		if (((UiControl)(object)this.mCtrlPic).IsVisible() && !this.mDelayCtrl)
		{
			((UiPage)this).ClearGuestControl();
			this.HideCtrlDirectionTutorial();
			((UiPage)this).Hide();
			Time.timeScale = 1f;
		}
	}

	public override void ShowTips(string content)
	{
		if (this.mTipsContent != null && !string.IsNullOrEmpty(content))
		{
			this.mTipsContent.SetText(content);
			((UiControl)(object)this.mTipsContent).Show();
		}
	}

	public override void ShowCtrlDirectionTutorial()
	{
		((UiControl)(object)this.mArrow).Hide();
		((UiControl)(object)this.mCtrlPic).Show();
		this.mDelayCtrl = true;
		((UiControl)(object)this.mPropTip).Show();
		((UiControl)(object)this.mShiftTip).Show();
		((UiControl)(object)this.mActionBtn).Show();
	}

	public override void HideCtrlDirectionTutorial()
	{
		((UiControl)(object)this.mArrow).Show();
		((UiControl)(object)this.mCtrlPic).Hide();
		this.mDelayCtrl = false;
		((UiControl)(object)this.mPropTip).Hide();
		((UiControl)(object)this.mShiftTip).Hide();
		((UiControl)(object)this.mActionBtn).Hide();
	}

	public override bool SetArrowPoint(UiControl ctrl)
	{
		return this.SetArrowPoint(ctrl, 5, 12);
	}

	public override bool SetArrowPoint(UiControl ctrl, int offsetX, int offsetY)
	{
		// Only this page's guest controls can be pointed at; otherwise nothing moves and false is
		// returned. Widths are halved with integer division. Example: control x 100, width 80,
		// arrow width 40 and offsetX 5 give x = 125. Control y 300, arrow height 50 and offsetY 12
		// give y = 262, which also becomes the bob base.
		if (((UiPage)this).ContainGuestControl(ctrl))
		{
			int arrowX = (int)(ctrl.GetGlobalRect().x + (float)(ctrl.GetWidth() / 2) - (float)(((UiControl)(object)this.mArrow).GetWidth() / 2) + (float)offsetX);
			int arrowY = (int)(ctrl.GetGlobalRect().y - (float)((UiControl)(object)this.mArrow).GetHeight() + (float)offsetY);
			this.mArrowFloatOrigY = arrowY;
			((UiControl)(object)this.mArrow).SetX((float)arrowX);
			((UiControl)(object)this.mArrow).SetY((float)arrowY);
			return true;
		}
		return false;
	}
}
