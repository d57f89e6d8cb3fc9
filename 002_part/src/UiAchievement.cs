/*
 * Shows one achievement as a row of child controls: the constructors build or deep-copy them,
 * CreateChild adds them to the control tree, and the setters fill them. RefreshUI resolves the id
 * in the user data through AchievementManager to the bag entry and its config, and drives the
 * setters from them. DoButtonAction checks that the entry is finished, lets the manager accept it,
 * may switch the user data to the next id, and redraws.
 */
using System;
using UnityEngine;

/// <summary>
/// One row of the achievement page. The user data holds the id of the achievement it shows; after
/// its reward is taken the row moves on to the next achievement of the chain.
/// </summary>
[Serializable]
public class UiAchievement : UiControl
{
    /// <summary>
    /// Set to 3 in both constructors; the star array is sized from it.
    /// </summary>
    private readonly int STAR_MAX;

    public UiBox mBg;
    public UiBox[] mStar;
    public UiLabel mName;
    public UiLabel mContentText;
    public UiProcessBar mProgress;
    public UiNumber mFinishNum;
    public UiBox mLine;
    public UiNumber mTotalNum;
    public UiNumber mRewardNum;
    public UiBox mRewardBg;
    public UiButton mAcceptBtn;
    public UiBox mGotFlag;

    public Texture2D mDiamondTex;
    public Texture2D mGoldCoinTex;

    public UiAchievement() : base()
    {
        STAR_MAX = 3;
        mStar = new UiBox[STAR_MAX];
        for (int i = 0; i < STAR_MAX; i++)
            mStar[i] = new UiBox();
        mBg = new UiBox();
        mName = new UiLabel();
        mContentText = new UiLabel();
        mProgress = new UiProcessBar();
        mFinishNum = new UiNumber();
        mLine = new UiBox();
        mTotalNum = new UiNumber();
        mRewardNum = new UiNumber();
        mRewardBg = new UiBox();
        mAcceptBtn = new UiButton();
        mGotFlag = new UiBox();
    }

    /// <summary>
    /// Each child is copied through its own copy constructor, while the two textures are shared
    /// references; star slots past the length of the other's array stay null.
    /// </summary>
    public UiAchievement(UiAchievement other) : base(other)
    {
        STAR_MAX = 3;
        mStar = new UiBox[STAR_MAX];
        mBg = new UiBox(other.mBg);
        mName = new UiLabel(other.mName);
        mContentText = new UiLabel(other.mContentText);
        mProgress = new UiProcessBar(other.mProgress);
        mFinishNum = new UiNumber(other.mFinishNum);
        mLine = new UiBox(other.mLine);
        mTotalNum = new UiNumber(other.mTotalNum);
        mRewardNum = new UiNumber(other.mRewardNum);
        mRewardBg = new UiBox(other.mRewardBg);
        mAcceptBtn = new UiButton(other.mAcceptBtn);
        mGotFlag = new UiBox(other.mGotFlag);
        int cnt = Mathf.Min(mStar.Length, other.mStar.Length);
        for (int i = 0; i < cnt; i++)
            mStar[i] = new UiBox(other.mStar[i]);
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
        this.AddChild(mFinishNum);
        this.AddChild(mLine);
        this.AddChild(mTotalNum);
        this.AddChild(mRewardNum);
        this.AddChild(mRewardBg);
        this.AddChild(mAcceptBtn);
        this.AddChild(mGotFlag);
    }

    public override void SetName(string name)
    {
        mName.SetText(name);
    }

    public void SetContent(string content)
    {
        mContentText.SetText(content);
    }

    public void SetStar(uint starCnt)
    {
        // Shows the first starCnt boxes: starCnt 2 shows stars 0 and 1 and hides star 2, and any
        // count of 3 or more shows all three.
        for (int i = 0; i < mStar.Length; i++)
            mStar[i].SetVisible(i < starCnt);
    }

    // The shown count stops at the total.
    public void SetAchivState(int finishCnt, int totalCnt)
    {
        // Example: 7 of 5 shows 5 / 5 with a full bar, since the bar range is 0 to totalCnt.
        if (finishCnt > totalCnt)
            finishCnt = totalCnt;
        mFinishNum.SetCurValue(finishCnt);
        mTotalNum.SetCurValue(totalCnt);
        mProgress.SetMinMaxValue(0, totalCnt);
        mProgress.SetCurValue(finishCnt);
    }

    public void SetReward(ECurrencyType type, uint reward)
    {
        mRewardNum.SetCurValue((int)reward);
        // Any type other than gold coin gets the diamond texture.
        if (type == ECurrencyType.CT_GoldCoin)
            mRewardBg.SetTexture(mGoldCoinTex);
        else
            mRewardBg.SetTexture(mDiamondTex);
    }

    public void SetCanAccept(bool canAccept)
    {
        mAcceptBtn.Enable(canAccept);
    }

    public void SetAchivGotFlag(bool got)
    {
        mGotFlag.SetVisible(got);
    }

    /// <summary>
    /// The accept button takes the reward of a finished achievement; the row then shows the next
    /// one of the chain, or stays on this one with the got mark when it ends the chain.
    /// </summary>
    public void DoButtonAction(UiControl button)
    {
        // Presses of any other child button are ignored.
        if (button != mAcceptBtn) return;
        AchievementManager mgr = AchievementManager.Instance();
        // A user data of zero or below becomes id 0 instead of being cast from a negative value.
        uint id = (uint)(GetUserData() > 0 ? GetUserData() : 0);
        Achievement achv = mgr.GetAchivFromBag(id);
        AchievementCfg cfg = mgr.GetAchivCfg(id);
        // A row whose entry is not in the finished state does nothing on a press.
        if (achv == null || cfg == null || achv.mState != EAchvState.State_Finish) return;

        // cfg was read before this call, so the next id comes from the config of the achievement
        // just accepted.
        mgr.OnAchieveAccepted(id);
        // When the next id is 0 or has no bag entry, the user data keeps this id, and RefreshUI
        // then shows this row as accepted.
        if (cfg.mNextAchvID > 0 && mgr.GetAchivFromBag(cfg.mNextAchvID) != null)
            SetUserData((int)cfg.mNextAchvID);
        RefreshUI();
    }

    // Fills the row from the achievement of the user data, as the page does when it builds the list.
    private void RefreshUI()
    {
        AchievementManager mgr = AchievementManager.Instance();
        uint id = (uint)(GetUserData() > 0 ? GetUserData() : 0);
        Achievement achv = mgr.GetAchivFromBag(id);
        AchievementCfg cfg = mgr.GetAchivCfg(id);
        if (achv == null || cfg == null) return;

        // The name is message 1186 filled with the config name, followed by message 1187 filled
        // with this achievement's step and the count for its type; ComposeString spreads each
        // array into {0}, {1}.
        string nameText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1186), new string[1] { cfg.mName });
        string stepText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1187), new uint[2]
        {
            mgr.GetAchieveStep((int)achv.mID),
            mgr.GetAchieveCntByType(achv.mType)
        });
        SetName(nameText + stepText);
        SetContent(cfg.mContent);
        SetStar(cfg.mStarCnt);
        SetAchivState((int)achv.mFinishCnt, (int)achv.mTotalCnt);
        // A diamond reward wins; gold is shown only when the diamond reward is 0.
        if (cfg.mDiamondReward > 0)
            SetReward(ECurrencyType.CT_Diamond, cfg.mDiamondReward);
        else
            SetReward(ECurrencyType.CT_GoldCoin, cfg.mGoldReward);
        SetCanAccept(achv.mState == EAchvState.State_Finish);
        // The got mark appears only on an accepted entry that ends its chain; an accepted entry
        // with a next id shows neither an enabled button nor the mark.
        SetAchivGotFlag(achv.mState == EAchvState.State_Accepted && cfg.mNextAchvID == 0);
    }

    public EAchvDataType GetAchivDataType()
    {
        // Returns DT_None when the user data names no entry in the bag.
        Achievement achv = AchievementManager.Instance().GetAchivFromBag((uint)GetUserData());
        return achv != null ? achv.mType : EAchvDataType.DT_None;
    }

    public bool IsAchivAccepted()
    {
        // False when the user data names no entry in the bag.
        Achievement achv = AchievementManager.Instance().GetAchivFromBag((uint)GetUserData());
        return achv != null && achv.mState == EAchvState.State_Accepted;
    }
}
