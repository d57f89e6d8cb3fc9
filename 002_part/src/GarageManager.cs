using System.Collections.Generic;

/// <summary>
/// The player's cars: which cars of the car table (CraftDataManager) are bought and which one is
/// selected, both saved through PlayerSettingsManager. The first car of the table is the starter.
/// IOwnCar listeners are told the number of bought cars when it changes.
/// </summary>
public class GarageManager
{
    /// <summary>
    /// One key per car: car 3 is saved as GarageManager_BuyCar_3.
    /// </summary>
    const string BUY_CAR = "GarageManager_BuyCar_";
    const string SELECTED_CAR = "GarageManager_SelectedCar";

    private static GarageManager mInstance = null;
    public static GarageManager Instance()
    {
        if (mInstance == null) mInstance = new GarageManager();
        return mInstance;
    }

    List<IOwnCar> mNotifyList = new List<IOwnCar>();
    List<IOwnCar> mPendingDelList = new List<IOwnCar>();
    bool mLockNotify = false;

    int mSelectedCarId;

    GarageManager()
    {
        // 0 means none selected yet; Initialize then picks the starter.
        mSelectedCarId = PlayerSettingsManager.Instance().GetInt(SELECTED_CAR, 0);
    }

    /// <summary>
    /// A new player gets the starter car as bought and selected.
    /// </summary>
    public void Initialize()
    {
        CraftData[] cars = Singleton<CraftDataManager>.Instance().GetAllData();
        // Only for a new player; a saved selection is kept.
        if (mSelectedCarId == 0 && cars != null)
        {
            mSelectedCarId = cars[0].mCarID;
            PlayerSettingsManager.Instance().SetInt(SELECTED_CAR, mSelectedCarId);
            // This also syncs the unlocked-car achievement and tells listeners.
            AddBuyCar(mSelectedCarId);
        }
    }

    /// <summary>
    /// Adds a bought car. False for a car already bought or not in the car table.
    /// </summary>
    public bool AddBuyCar(int carId)
    {
        // Duplicates and unknown ids change nothing and notify nobody.
        if (IsBuyCar(carId) || Singleton<CraftDataManager>.Instance().GetData(carId) == null)
            return false;

        PlayerSettingsManager.Instance().SetBoolean(BUY_CAR + carId, true);
        // Saved at once so a bought car survives a quit.
        PlayerSettingsManager.Instance().Save();

        // Counted over the car table, so only table cars count.
        int count = GetBuyCarCount();
        AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockCarCnt, (uint)count);
        // Listeners that unregister during the round are queued, so the loop's indexes stay valid.
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnChangeCarCount(count);
        EndNotify();
        return true;
    }

    public bool IsBuyCar(int carId)
    {
        // Ids never saved read as not bought.
        return PlayerSettingsManager.Instance().GetBoolean(BUY_CAR + carId, false);
    }

    int GetBuyCarCount()
    {
        int count = 0;
        CraftData[] cars = Singleton<CraftDataManager>.Instance().GetAllData();
        if (cars != null)
            for (int i = 0; i < cars.Length; i++)
                if (IsBuyCar(cars[i].mCarID)) count++;
        return count;
    }

    /// <summary>
    /// The selected car; 0 before Initialize has given a new player the starter car.
    /// </summary>
    public int GetSelectedCarId()
    {
        return mSelectedCarId;
    }

    public void RegisterNotify(IOwnCar notify)
    {
        // Registering twice adds once.
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    /// <summary>
    /// During a notify round the listener is only queued, and removed when the round ends.
    /// </summary>
    public void UnRegisterNotify(IOwnCar notify)
    {
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else if (!mPendingDelList.Contains(notify))
            mPendingDelList.Add(notify);
    }

    void BeginNotify()
    {
        mLockNotify = true;
    }

    void EndNotify()
    {
        // Unlocked first, then the queued removals are applied and cleared.
        mLockNotify = false;
        for (int i = 0; i < mPendingDelList.Count; i++)
            mNotifyList.Remove(mPendingDelList[i]);
        mPendingDelList.Clear();
    }
}
