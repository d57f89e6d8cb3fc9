public class LoginManager
{
    private static LoginManager mInstance = null;
    public static LoginManager Instance()
    {
        if (mInstance == null) mInstance = new LoginManager();
        return mInstance;
    }
    public void ShutDown() { }
    public void ConnectServer(ConnectToDo todo) { }
    public void ConnectServer(ConnectToDo todo, bool showDialog) { }
}
