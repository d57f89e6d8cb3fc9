public class LogicGooglePlay
{
    public static LogicGooglePlay instance = new LogicGooglePlay();
    public void RegisterNotify(IGooglePlayResult notify) { }
    public void SetHelper(IGooglePlayHelper helper) { }
    public void Update(float deltaTime) { }
}
