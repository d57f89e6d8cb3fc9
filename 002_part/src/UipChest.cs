using UnityEngine;

/// <summary>
/// The chest page: the server's chest info, the grand prize's picture and the reward wheel. Open
/// asks ChestManager to open a chest; RollChestToReward turns the wheel to an angle of the reward
/// (its mMinAngle..mMaxAngle) and, when the wheel stops, hands the reward to ChestManager.
/// </summary>
[System.Serializable]
public class UipChest : UiPage
{
	// 转盘转动时间（秒）和整圈数
	private const float ROLL_TIME = 3f;
	private const int ROLL_TURNS = 3;

	public UiLabel mInfo;

	public UiBox mPrize;

	public UiBox mWheel;

	public UiLabelButton mOpenBtn;

	public UiLabelButton mCloseBtn;

	private bool mRolling;
	private int mRollRewardId;
	private float mRollPass;
	private float mRollFrom;
	private float mRollTo;

	public override void CreateChild()
	{
		AddControl(mInfo);
		AddControl(mPrize);
		AddControl(mWheel);
		AddControl(mOpenBtn);
		AddControl(mCloseBtn);
	}

	public override void Init()
	{
		mOpenBtn.SetText(GameMessageManager.Instance().GetString(1034));
		mCloseBtn.SetText(GameMessageManager.Instance().GetString(1006));
	}

	// 显示服务器的宝箱信息和大奖
	public void SetUpPage(string info, int prizeId)
	{
		mInfo.SetText(info);
		ChestRewardData prize = ChestManager.Instance().GetRewardData(prizeId);
		// A prize id with no data leaves the previous picture in place.
		if (prize != null)
			mPrize.SetTexture(ObjectLoader.LoadTexture2D(prize.mRewardTex));
		ShowModal();
	}

	// 转盘转到奖品
	public void RollChestToReward(int rewardId)
	{
		ChestRewardData data = ChestManager.Instance().GetRewardData(rewardId);
		// An unknown reward id does not turn the wheel, and no reward is handed on.
		if (data == null)
			return;

		mRollRewardId = rewardId;
		// Start from within one turn so the angle does not grow roll after roll; C# % keeps the
		// sign, so a negative angle stays negative.
		mRollFrom = mWheel.mRotation % 360f;
		// Three full turns plus a random angle inside the reward's range, e.g. range 30..60 with
		// Random.value 0.5: 1080 + 45 = 1125.
		mRollTo = ROLL_TURNS * 360f + data.mMinAngle + (data.mMaxAngle - data.mMinAngle) * Random.value;
		mRollPass = 0;
		mRolling = true;
	}

	protected override void Tick(float deltaTime)
	{
		if (!mRolling)
			return;

		mRollPass += deltaTime;
		if (mRollPass < ROLL_TIME)
		{
			// 减速停下
			float t = 1f - mRollPass / ROLL_TIME;
			// Cubic ease-out: half way through (t = 0.5) the wheel has covered 87.5% of the way.
			mWheel.mRotation = mRollFrom + (mRollTo - mRollFrom) * (1f - t * t * t);
		}
		else
		{
			// Ends inside the reward's range with the whole turns dropped, e.g. 1125 becomes 45.
			mWheel.mRotation = mRollTo - ROLL_TURNS * 360f;
			// Cleared before the reward is handed on, so the buttons answer again by then.
			mRolling = false;
			ChestManager.Instance().OnProcessChestReward(mRollRewardId);
		}
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// 转盘转动时不响应
		if (type != 0 || mRolling)
			return;

		if (button == mOpenBtn)
			ChestManager.Instance().OpenChest();
		else if (button == mCloseBtn)
			Hide();
	}
}
