/*
 * Registers twelve controls as children of one panel: four background boxes first, then six
 * navigation buttons and two lock boxes.
 */
using System;
using UnityEngine;

/// <summary>
/// Home界面底部信息栏
/// 生成自：HomeBottomPad.ui
/// 生成时间：2015/09/25 17:57:45
/// </summary>
[Serializable]
public class HomeBottomPad : UiControl
{
    public UiBox mBotBg1 = null;

    public UiBox mBotBg3 = null;

    public UiBox mBotBg4 = null;

    public UiBox mBotBg5 = null;

    public UiButton mGarageBtn = null;

    public UiButton mDriverBtn = null;

    public UiButton mRaidBtn = null;

    public UiButton mStationsBtn = null;

    public UiBox mStationsLock = null;

    public UiButton mCareerBtn = null;

    public UiButton mPetBtn = null;

    public UiBox mPetLock = null;

    public override void CreateChild()
    {
        AddChild(mBotBg1);
        AddChild(mBotBg3);
        AddChild(mBotBg4);
        AddChild(mBotBg5);

        // Buttons follow the backgrounds in the child list. Each lock box is added directly after
        // the button with the same prefix, stations and pet.
        AddChild(mGarageBtn);
        AddChild(mDriverBtn);
        AddChild(mRaidBtn);
        AddChild(mStationsBtn);
        AddChild(mStationsLock);
        AddChild(mCareerBtn);
        AddChild(mPetBtn);
        AddChild(mPetLock);
    }
}
