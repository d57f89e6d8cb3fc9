/*
 * Task list row. RefreshUI reads a task id from the control's user data, looks up the task and its
 * config in TaskManager, and fills the name, content, stars, progress, reward and button state
 * from them. Pressing the accept button on a finished task reports the acceptance to TaskManager.
 * It then moves the user data to the next task id when there is one and refreshes again, so a
 * single row can step through a chain of tasks.
 */
using UnityEngine;
using System;

[Serializable]
public class UiTask : UiControl
{
	private readonly int	STAR_MAX;
	
	//声明
	public UiBox	mBg;
	public UiBox[]	mStar;
	public UiLabel	mName;
	public UiLabel	mContentText;
	public UiProcessBar	mProgress;
	public UiBox	mJindu;
	public UiNumber	mFinishNum;
	public UiBox	mLine;	
	public UiNumber	mTotalNum;	
	public UiNumber	mRewardNum;
	public UiBox	mRewardBg;
	public UiButton	mAcceptBtn;
	public UiBox	mAcceptedFlag;
	
	public Texture2D	mNormalTaskTex;
	public Texture2D	mSpecialTaskTex;
	public Texture2D	mAcptEnableBtnTex;
	public Texture2D	mAcptDisableBtnTex;	
	public Texture2D	mDiamondTex;
	public Texture2D	mGoldCoinTex;
	

	//实现
	protected int	mFinishCnt;
	/// <summary>
	/// Last finish and total counts passed to SetFinished and SetTotal, cast from uint to int.
	/// </summary>
	protected int	mTotalCnt;
	
	public UiTask() : base() {
		STAR_MAX = 3;
		mStar = new UiBox[STAR_MAX];
	}

	public UiTask(UiTask other) : base(other)
	{
		STAR_MAX = 3;
		mStar = new UiBox[STAR_MAX];
		mBg = new UiBox(other.mBg);
		mName = new UiLabel(other.mName);
		mContentText = new UiLabel(other.mContentText);
		mProgress = new UiProcessBar(other.mProgress);
		mJindu = new UiBox(other.mJindu);
		mFinishNum = new UiNumber(other.mFinishNum);
		mLine = new UiBox(other.mLine);
		mTotalNum = new UiNumber(other.mTotalNum);
		mRewardNum = new UiNumber(other.mRewardNum);
		mRewardBg = new UiBox(other.mRewardBg);
		mAcceptBtn = new UiButton(other.mAcceptBtn);
		mAcceptedFlag = new UiBox(other.mAcceptedFlag);
		// Stars are copied only up to the shorter array. Any slot the source lacks stays null.
		int i = Mathf.Min(mStar.Length, other.mStar.Length);
		for (int j=0; j<i; j++)
			mStar[j] = new UiBox(other.mStar[j]);
		mNormalTaskTex = other.mNormalTaskTex;
		mSpecialTaskTex = other.mSpecialTaskTex;
		mAcptEnableBtnTex = other.mAcptEnableBtnTex;
		mAcptDisableBtnTex = other.mAcptDisableBtnTex;
		mDiamondTex = other.mDiamondTex;
		mGoldCoinTex = other.mGoldCoinTex;
	}

	public override void CreateChild()
	{
		this.AddChild(mBg);
		this.AddChild(mStar);
		this.AddChild(mName);
		this.AddChild(mContentText);
		this.AddChild(mProgress);
		this.AddChild(mJindu);
		this.AddChild(mFinishNum);
		this.AddChild(mLine);
		this.AddChild(mTotalNum);
		this.AddChild(mRewardNum);
		this.AddChild(mRewardBg);
		this.AddChild(mAcceptBtn);
		this.AddChild(mAcceptedFlag);
	}

	public override void SetName(string name)
	{
		mName.SetText(name);
	}
	
	public virtual void SetContent(string content)
	{
		mContentText.SetText(content);
	}
	
	/// <summary>
	/// Clamped the same way as the stage star row. For example, 2 shows stars 0 and 1, and 9 shows
	/// all three.
	/// </summary>
	public virtual void SetStar(uint starCnt)
	{
		if (starCnt > mStar.Length)
			starCnt = (uint)(mStar.Length);
		for (int i=0; i<mStar.Length; i++)
			mStar[i].SetVisible(i < starCnt);
	}
	
	/// <summary>
	/// Keeps the number label and the progress bar in step with the same count.
	/// </summary>
	public virtual void SetFinished(uint finish)
	{
		mFinishCnt = (int)finish;
		mFinishNum.SetCurValue((int)finish);
		mProgress.SetCurValue(finish);
	}
	
	/// <summary>
	/// RefreshUI calls this before SetFinished, so the bar's 0-to-total range is in place before
	/// its value arrives.
	/// </summary>
	public virtual void SetTotal(uint total)
	{
		mTotalCnt = (int)total;
		mTotalNum.SetCurValue((int)total);
		mProgress.SetMinMaxValue(0, total);
	}
	
	/// <summary>
	/// Any currency other than gold coin gets the diamond background.
	/// </summary>
	public virtual void SetReward(ECurrencyType rewardType, uint reward)
	{
		mRewardNum.SetCurValue((int)reward);
		if (rewardType == ECurrencyType.CT_GoldCoin)
			mRewardBg.SetTexture(mGoldCoinTex);
		else
			mRewardBg.SetTexture(mDiamondTex);
	}
	
	public virtual void SetCanAccept(bool canAcpt)
	{
		mAcceptBtn.Enable( canAcpt );
	}

	/// <summary>
	/// Picks the texture the accept button uses while disabled, depending on whether the task has
	/// already been accepted.
	/// </summary>
	public virtual void SetAcceptedFlag(bool isAcpted)
	{
		mAcceptedFlag.SetVisible(isAcpted);
		if (isAcpted)
			mAcceptBtn.SetTextureDisable(mAcptDisableBtnTex);
		else
			mAcceptBtn.SetTextureDisable(mAcptEnableBtnTex);
	}
	
	public virtual void SetSpecialTaskFlag(bool isSTask)
	{
		if (isSTask)
			mBg.SetTexture(mSpecialTaskTex);
		else
			mBg.SetTexture(mNormalTaskTex);
	}
	
	//有些数据动态更新
	public virtual void RefreshProBar()
	{	
	}
	
	public virtual void RefreshUI()
	{	
		// 先传入任务ID
		int id = (this.GetUserData() > 0) ? this.GetUserData() : 0;
		// Ids of zero or below fall back to 0 before the lookups.
		Task task = TaskManager.Instance().GetTaskFromBag((uint)id);
		TaskCfg taskcfg = TaskManager.Instance().GetTaskCfg((uint)id);
		// If either the task or its config is missing, the row keeps whatever it showed before.
		if (task == null || taskcfg == null)
			return ;
		this.SetName(taskcfg.mName);
		this.SetContent(taskcfg.mContent);
		this.SetStar(taskcfg.mStarCnt);
		this.SetTotal(task.mTotalCnt);
		// The finished count is clamped to the total. For example, 7 done of 5 shows 5.
		if (task.mFinishCnt > task.mTotalCnt)
			this.SetFinished(task.mTotalCnt);
		else
			this.SetFinished(task.mFinishCnt);
		
		// Rewards are doubled when CanFristPurchase returns false and shown unchanged when it
		// returns true. For example, 30 diamonds become 60. The uint cast truncates any fractional
		// product.
		float rate = WalletManager.Instance().CanFristPurchase() ? 1 : 2;
		// A positive diamond reward takes precedence. Otherwise the gold reward is shown, even
		// when it is zero.
		if (taskcfg.mDiamondReward > 0)
			this.SetReward(ECurrencyType.CT_Diamond, (uint)(taskcfg.mDiamondReward*rate));
		else
			this.SetReward(ECurrencyType.CT_GoldCoin, (uint)(taskcfg.mGoldReward*rate));

		// The user data is rewritten with the task's own id.
		this.SetUserData((int)task.mID);
		// The button is enabled only in State_Finish, and the accepted flag shows only in
		// State_Accepted.
		this.SetCanAccept(task.mState == ETaskState.State_Finish && true);
		this.SetAcceptedFlag(task.mState == ETaskState.State_Accepted && true);
		this.SetSpecialTaskFlag(task.mType == ETaskDataType.DT_Special_FTT && true);
	}
	
	public virtual void DoButtonAction( UiControl button )
	{	
		if(button == mAcceptBtn)
		{	
			int id = (this.GetUserData() > 0) ? this.GetUserData() : 0;
			Task task = TaskManager.Instance().GetTaskFromBag((uint)id);
			TaskCfg taskcfg = TaskManager.Instance().GetTaskCfg((uint)id);
			if (task == null || taskcfg == null)
				return ;
			// Only finished tasks react. Presses in any other state change nothing.
			if (task.mState == ETaskState.State_Finish) {
				TaskManager.Instance().OnTaskAccepted((uint)id);
				// Without a next task id, the user data stays the same and RefreshUI redraws the
				// same task in its new state.
				if (taskcfg.mNextTaskID > 0)
					this.SetUserData((int)taskcfg.mNextTaskID);
				RefreshUI();
			}
		}
	}

	// 滚动时改变button的位置，不然滚动之后点击地方有问题
	public override void SetScrollOffset( Vector2 offset )
	{
		mAcceptBtn.SetScrollOffset( offset );
	}

	public override void OnProcessResume()
	{
		// Only the two text labels are resumed.
		mName.OnProcessResume();
		mContentText.OnProcessResume();
	}
}
