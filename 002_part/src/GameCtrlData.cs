public class GameCtrlData
{
    public void SetObject(string key, object value) { }
}
