/// <summary>
/// Weather of the current scene: active from EnterScene to ExitScene. No scene of this build has weather to animate.
/// </summary>
public class WeatherManager
{
    private static WeatherManager mInstance = null;

    private bool mInScene = false;

    public static WeatherManager Instance()
    {
        // Made on the first call.
        if (mInstance == null) mInstance = new WeatherManager();
        return mInstance;
    }

    public void EnterScene()
    {
        // Only sets the flag; entering or leaving twice changes nothing more.
        mInScene = true;
    }

    public void ExitScene()
    {
        mInScene = false;
    }

    public void Update(float deltaTime)
    {
    }
}
