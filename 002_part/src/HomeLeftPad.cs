/*
 * Registers twelve controls, four buttons that each have a background box and a count label. They
 * are added grouped by kind: all buttons, then all backgrounds, then all labels.
 */
using System;
using UnityEngine;

/// <summary>
/// Home界面左侧 导航栏
/// 生成自：HomeLeftPad.ui
/// 生成时间：2015/11/03 15:35:42
/// </summary>
[Serializable]
public class HomeLeftPad : UiControl
{
    public UiBox mAchievementCountBg = null;

    public UiBox mMissionCountBg = null;

    public UiBox mChestBg = null;

    public UiBox mActivityBg = null;

    public UiButton mAchievementBtn = null;

    public UiLabel mAchievementCount = null;

    public UiButton mMissionBtn = null;

    public UiLabel mMissionCount = null;

    public UiButton mChest = null;

    public UiLabel mChestCount = null;

    public UiButton mActivityBtn = null;

    public UiLabel mActivityCnt = null;

    public override void CreateChild()
    {
        // Within each group the order is chest, mission, achievement, activity, so index i in one
        // group matches index i in the others.
        AddChild(mChest);
        AddChild(mMissionBtn);
        AddChild(mAchievementBtn);
        AddChild(mActivityBtn);

        AddChild(mChestBg);
        AddChild(mMissionCountBg);
        AddChild(mAchievementCountBg);
        AddChild(mActivityBg);

        AddChild(mChestCount);
        AddChild(mMissionCount);
        AddChild(mAchievementCount);
        AddChild(mActivityCnt);
    }
}
