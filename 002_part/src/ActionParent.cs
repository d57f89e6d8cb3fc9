/*
 * Wraps a single button as this control's one child, registered with the base child list in
 * CreateChild.
 */
using System;
using UnityEngine;

/// <summary>
/// Home界面右侧-客服按钮
/// 生成自：ActionParent.ui
/// 生成时间：2015/11/05 11:48:47
/// </summary>
[Serializable]
public class ActionParent : UiControl
{
    public UiButton mSendCustomServiceBtn = null;

    public override void CreateChild()
    {
        AddChild(mSendCustomServiceBtn);
    }
}
