/*
 * Holds nine controls and records each one's starting position as soon as they are registered. It
 * then animates the container open or closed vertically. CreateChild must run before
 * ShowAnimation, because ShowAnimation reads the positions stored here. Hiding slides every child
 * to y 0 and shrinks the height to zero while fading out. Showing moves the children back to their
 * stored spots and grows the height to ExtentHeight while fading in.
 */
using System;
using UnityEngine;

/// <summary>
/// Home界面 展开向下的容器
/// 生成自：ExtentDownContainer.ui
/// 生成时间：2015/11/04 16:40:10
/// </summary>
[Serializable]
public class ExtentDownContainer : UiControl
{
    public UiButton mAchievementBtn = null;

    public UiBox mAchievementCountBg = null;

    public UiLabel mAchievementCount = null;

    public UiButton mMissionBtn = null;

    public UiBox mMissionCountBg = null;

    public UiLabel mMissionCount = null;

    public UiButton mActivityBtn = null;

    public UiBox mActivityBg = null;

    public UiLabel mActivityCnt = null;
    /// <summary>
    /// One entry per registered child, in the same order as _ChildList; it stays null when no child
    /// was added, so showing would then have nothing to index.
    /// </summary>
    Vector2[] mChildPositon;
    /// <summary>
    /// Height the container grows to on show; its width is left unchanged.
    /// </summary>
    public float ExtentHeight = 398;

    public override void CreateChild()
    {
        AddChild(mMissionBtn);
        AddChild(mAchievementBtn);
        AddChild(mActivityBtn);

        AddChild(mMissionCountBg);
        AddChild(mAchievementCountBg);
        AddChild(mActivityBg);

        AddChild(mMissionCount);
        AddChild(mAchievementCount);
        AddChild(mActivityCnt);


        if (_ChildList.Count > 0)
        {
            mChildPositon = new Vector2[_ChildList.Count];

            for (int i = 0; i < _ChildList.Count; i++)
            {
                mChildPositon[i] = _ChildList[i].GetPos();
            }
        }
    }

    public virtual void ShowAnimation()
    {
        float mActionTime = 0.2f;

        for (int i = 0; i < _ChildList.Count; i++)
        {
            // Stopping first keeps a show or hide move that is still running from overlapping this
            // one when the two are toggled quickly.
            _ChildList[i].StopAllActions();

            _ChildList[i].RunUiAction(UiMoveTo.Create(mActionTime, new Vector2(
                mChildPositon[i].x,
                mChildPositon[i].y)));
        }

        StopAllActions();

        RunUiAction(UiSpawn.CreateWithTwoActions(
            UiSizeTo.Create(mActionTime, GetWidth(), ExtentHeight),
            UiFadeIn.Create(mActionTime)));
    }

    public virtual void HideAnimation()
    {
        float mActionTime = 0.2f;

        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].StopAllActions();

            _ChildList[i].RunUiAction(UiMoveTo.Create(mActionTime, new Vector2(
                _ChildList[i].GetX(),
                0)));
        }

        StopAllActions();

        RunUiAction(UiSpawn.CreateWithTwoActions(
           UiSizeTo.Create(mActionTime, GetWidth(), 0),
           UiFadeOut.Create(mActionTime)));
    }
}
