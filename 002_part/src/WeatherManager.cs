public class WeatherManager
{
    private static WeatherManager mInstance = null;
    public static WeatherManager Instance()
    {
        if (mInstance == null) mInstance = new WeatherManager();
        return mInstance;
    }
    public void EnterScene() { }
    public void ExitScene() { }
    public void Update(float deltaTime) { }
}
