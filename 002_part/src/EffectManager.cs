public class EffectManager
{
    private static EffectManager mInstance = null;
    public static EffectManager Instance()
    {
        if (mInstance == null) mInstance = new EffectManager();
        return mInstance;
    }
    public void OnChangeScene() { }
    public void Update(float deltaTime) { }
}
