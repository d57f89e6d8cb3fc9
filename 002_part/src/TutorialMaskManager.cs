public class TutorialMaskManager
{
    private static TutorialMaskManager mInstance = null;
    public static TutorialMaskManager Instance()
    {
        if (mInstance == null) mInstance = new TutorialMaskManager();
        return mInstance;
    }
    public void ClearTutorialMask() { }
    public void RenewTutorialMask() { }
    public void RegisterNotify(ITutorial notify) { }
    public void UnRegisterNotify(ITutorial notify) { }
    public int GetCurrStep() { return default; }
    public UipTutorialMask GetUipTutorialMask() { return default; }
    public void GoOnTutorial(int step) { }
}
