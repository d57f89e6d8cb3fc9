/*
 * Horizontal counterpart of the downward container. It registers five controls as children and
 * records their starting positions. It then animates the container open to ExtentWidth or closed
 * to zero width, fading in or out at the same time. CreateChild must run before ShowAnimation,
 * which restores the children to those stored positions. Hiding slides them to x 0 instead.
 */
using System;
using UnityEngine;

/// <summary>
/// Home界面 展开向右的容器
/// 生成自：ExtentRightContainer.ui
/// 生成时间：2015/11/04 16:40:05
/// </summary>
[Serializable]
public class ExtentRightContainer : UiControl
{
    public UiButton mChest = null;

    public UiBox mChestBg = null;

    public UiLabel mChestCount = null;

    public UiButton mFreeModeBtn = null;

    public UiButton mSignIn = null;

    public UiButton mActiveExchangeBtn = null;

    public UiButton mMailBtn = null;

    public UiButton mPromoteBtn = null;

    public UiButton mItemShop = null;

    public UiButton mVIPBtn = null;

    /// <summary>
    /// Start positions captured in CreateChild, aligned by index with _ChildList. ShowAnimation
    /// loops over the current child count, so the list must not grow after this capture.
    /// </summary>
    Vector2[] mChildPositon;
    /// <summary>
    /// Width reached on show; the height keeps its current value.
    /// </summary>
    public float ExtentWidth = 726;

    public override void CreateChild()
    {
        AddChild(mChest);
        AddChild(mChestBg);
        AddChild(mChestCount);
        AddChild(mFreeModeBtn);
        AddChild(mSignIn);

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
            _ChildList[i].StopAllActions();
            _ChildList[i].RunUiAction(UiMoveTo.Create(mActionTime, new Vector2(
                mChildPositon[i].x,
                mChildPositon[i].y)));
        }

        StopAllActions();

        RunUiAction(UiSpawn.CreateWithTwoActions(
            UiSizeTo.Create(mActionTime, ExtentWidth, GetHeight()),
            UiFadeIn.Create(mActionTime)));
    }

    public virtual void HideAnimation()
    {
        float mActionTime = 0.2f;

        for (int i = 0; i < _ChildList.Count; i++)
        {
            _ChildList[i].StopAllActions();

            // Moves only x to 0, keeping each child's current y.
            _ChildList[i].RunUiAction(UiMoveTo.Create(mActionTime, new Vector2(
                0,
                _ChildList[i].GetY())));
        }

        StopAllActions();

        RunUiAction(UiSpawn.CreateWithTwoActions(
           UiSizeTo.Create(mActionTime, 0, GetHeight()),
           UiFadeOut.Create(mActionTime)));
    }
}
