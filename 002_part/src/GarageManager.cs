public class GarageManager
{
    private static GarageManager mInstance = null;
    public static GarageManager Instance()
    {
        if (mInstance == null) mInstance = new GarageManager();
        return mInstance;
    }
    public void Initialize() { }
    public bool AddBuyCar(int carId) { return default; }
    public bool IsBuyCar(int carId) { return default; }
    public int GetSelectedCarId() { return default; }
    public void UnRegisterNotify(IOwnCar notify) { }
}
