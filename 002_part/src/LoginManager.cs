// 登录服务器：每次请求先连接，成功后执行 mToDo，失败执行 mFailToDo
public class LoginManager
{
    private static LoginManager mInstance = null;
    public static LoginManager Instance()
    {
        if (mInstance == null) mInstance = new LoginManager();
        return mInstance;
    }

    // 结束与服务器的所有连接
    public void ShutDown()
    {
        Singleton<NetworkManager>.Instance().CloseAllSocket();
    }

    public void ConnectServer(ConnectToDo todo)
    {
        // Same as the two-argument form, with the loading dialog shown.
        ConnectServer(todo, true);
    }

    // showDialog: 等待回复期间显示加载遮挡
    public void ConnectServer(ConnectToDo todo, bool showDialog)
    {
        if (showDialog) SystemCaller.Instance().CreateLoadingDialog();

        // Each call opens a new connection; on success it becomes G.GameClient_GS and joins
        // NetworkManager, whose Update reads its replies.
        GameClient client = new GameClient();
        if (client.Connect(IPManager.Instance().GetIP(), IPManager.Instance().GetPort()))
        {
            G.GameClient_GS = client;
            Singleton<NetworkManager>.Instance().AddClient(client);
            // 先报玩家标识，服务器按它记录每个玩家的状态
            client.SendData((uint)EClientDataType.CDT_LOGIN, new C2G_Login(SysInfo.GetDeviceId()));
            if (todo.mToDo != null) todo.mToDo();
        }
        else
        {
            G.GameClient_GS = null;
            // Only the failure path cancels the dialog here; on success this method leaves it
            // showing.
            if (showDialog) SystemCaller.Instance().CancelLoadingDialog();
            if (todo.mFailToDo != null) todo.mFailToDo();
        }
    }
}
