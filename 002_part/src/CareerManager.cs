public class CareerManager
{
    private static CareerManager mInstance = null;
    public static CareerManager Instance()
    {
        if (mInstance == null) mInstance = new CareerManager();
        return mInstance;
    }
    public void UnLockAllCareer() { }
    public bool IsNeedRemindFinish() { return default; }
    public void RemindFirstFinish() { }
    public bool GetCareerChildIsLock(int careerId, int childId) { return default; }
}
