/*
 * Registers a nested ActionParent, a background box and a gift scroll list as its three children;
 * the two float fields are not read here.
 */
using System;
using UnityEngine;

/// <summary>
/// Home界面右侧 信息栏
/// 生成自：HomeRightPad.ui
/// 生成时间：2015/11/04 15:49:33
/// </summary>
[Serializable]
public class HomeRightPad : UiControl
{
    public float mBotBgMaxHeight;

    public float mBotBgOffset;

    public ActionParent mCustomService = null;

    public UiBox mBotBg2 = null;

    public UiScrollList mGiftList = null;

    public override void CreateChild()
    {
        AddChild(mCustomService);
        AddChild(mBotBg2);
        AddChild(mGiftList);
    }
}
