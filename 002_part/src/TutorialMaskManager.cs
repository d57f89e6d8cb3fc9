using System.Collections.Generic;

/// <summary>
/// The tutorial of a first play: its current step (saved) and the mask page that leaves only the
/// control of the step clickable. GoOnTutorial moves to a step and tells the ITutorial listeners
/// (the pages of the tutorial), which point the mask at their control.
/// </summary>
public class TutorialMaskManager
{
    const string CUR_STEP = "TutorialMaskManager_CurStep";

    private static TutorialMaskManager mInstance = null;
    public static TutorialMaskManager Instance()
    {
        if (mInstance == null) mInstance = new TutorialMaskManager();
        return mInstance;
    }

    List<ITutorial> mNotifyList = new List<ITutorial>();
    int mCurStep;
    UipTutorialMask mMask;

    TutorialMaskManager()
    {
        // The step is read once, when the instance is first made; GoOnTutorial keeps memory and
        // settings equal after that.
        mCurStep = PlayerSettingsManager.Instance().GetInt(CUR_STEP, 0);
    }

    /// <summary>
    /// The scene goes (its pages with it): the mask loses its guest controls and is hidden.
    /// </summary>
    public void ClearTutorialMask()
    {
        // This is Unity's null test, so a page destroyed with its scene counts as absent.
        if (mMask)
        {
            mMask.ClearGuestControl();
            mMask.Hide();
        }
        // The reference is always dropped, so the next scene fetches its own page.
        mMask = null;
    }

    /// <summary>
    /// A scene has begun: the mask page of this scene is taken afresh, and on a first play the
    /// listeners set up the current step again.
    /// </summary>
    public void RenewTutorialMask()
    {
        // The reference may still name the old scene's page, so it is cleared to make
        // GetUipTutorialMask fetch this scene's page.
        mMask = null;
        GetUipTutorialMask();
        // Listeners re-point the mask only during a first play.
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
            Notify(mCurStep);
    }

    public void RegisterNotify(ITutorial notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public void UnRegisterNotify(ITutorial notify)
    {
        mNotifyList.Remove(notify);
    }

    public int GetCurrStep()
    {
        return mCurStep;
    }

    public UipTutorialMask GetUipTutorialMask()
    {
        // The page is fetched lazily and can still be null if the scene has no mask page.
        if (!mMask)
            mMask = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorialMask)) as UipTutorialMask;
        return mMask;
    }

    /// <summary>
    /// Moves the tutorial to this step (saved) and tells the listeners.
    /// </summary>
    public void GoOnTutorial(int step)
    {
        mCurStep = step;
        // The step is saved at once, so a restart resumes at it.
        PlayerSettingsManager.Instance().SetInt(CUR_STEP, step);
        PlayerSettingsManager.Instance().Save();
        Notify(step);
    }

    void Notify(int step)
    {
        // Iterating a copy lets a listener unregister itself while it is being told.
        ITutorial[] list = mNotifyList.ToArray();
        for (int i = 0; i < list.Length; i++)
            list[i].OnTutorialAction(step);
    }
}
