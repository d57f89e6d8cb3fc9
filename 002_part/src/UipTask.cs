using System;

/// <summary>
/// The task page: one UiTask row per task chain (the task in progress or finished, or the last one
/// when the whole chain is accepted). The list is rebuilt on every show; a row's accept button takes
/// its reward.
/// </summary>
[Serializable]
public class UipTask : UiPage
{
    public UiBox mBG;
    public UiButton mCloseBtn;
    public UiScrollList mTaskList;
    public UiTask mTaskElem;

    public override void CreateChild()
    {
        AddControl(mBG);
        AddControl(mCloseBtn);
        AddControl(mTaskList);
    }

    // The row template's stars, which a prefab would give.
    public override void Init()
    {
        // Null stars are filled once on the template, so every row copied from it has all its
        // stars.
        for (int i = 0; i < mTaskElem.mStar.Length; i++)
        {
            if (mTaskElem.mStar[i] == null)
                mTaskElem.mStar[i] = new UiBox();
        }
    }

    public override void OnShow()
    {
        CreateTaskUI();
    }

    public override void OnHide()
    {
        // Rows are removed on hide and rebuilt on show, so they never double.
        mTaskList.DelAllControl();
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type != 0) return;
        if (button == mCloseBtn)
        {
            Hide();
            return;
        }
        // Row buttons belong to a UiTask; a button with no row as its parent is ignored.
        UiTask taskUi = button.GetParentCtrl() as UiTask;
        if (taskUi != null)
            taskUi.DoButtonAction(button);
    }

    private void CreateTaskUI()
    {
        float posY = 0f;
        foreach (Task task in TaskManager.Instance().GetTaskDic().Values)
        {
            TaskCfg cfg = TaskManager.Instance().GetTaskCfg(task.mID);
            // Locked tasks and tasks with no config get no row.
            if (cfg == null || task.mState == ETaskState.State_Lock) continue;
            // An accepted task with a next one is skipped, so a chain shows its current step, or
            // its last once all are accepted.
            if (task.mState == ETaskState.State_Accepted && cfg.mNextTaskID != 0) continue;
            UiTask taskUi = new UiTask(mTaskElem);
            taskUi.SetPos(0f, posY);
            // Rows stack by the template's height: row n sits at n × height.
            posY += mTaskElem.GetHeight();
            taskUi.SetUserData((int)task.mID);
            taskUi.RefreshUI();
            mTaskList.AddControl(taskUi);
        }
        // The scroll area is worked out once all rows are in.
        mTaskList.AutoCaclContainRect();
    }
}
