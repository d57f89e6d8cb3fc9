/// <summary>
/// Scene effects. Nothing in this project plays one, so a scene change and a tick have nothing to do.
/// </summary>
public class EffectManager
{
    private static EffectManager mInstance = null;
    public static EffectManager Instance()
    {
        if (mInstance == null) mInstance = new EffectManager();
        return mInstance;
    }
    /// <summary>
    /// No effect is ever played, so there is nothing to clear.
    /// </summary>
    public void OnChangeScene() { }
    public void Update(float deltaTime) { }
}
