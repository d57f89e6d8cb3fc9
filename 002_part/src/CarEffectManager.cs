public class CarEffectManager
{
    private static CarEffectManager mInstance = null;
    public static CarEffectManager Instance()
    {
        if (mInstance == null) mInstance = new CarEffectManager();
        return mInstance;
    }
    public void Clear() { }
    public void Update(float deltaTime) { }
}
