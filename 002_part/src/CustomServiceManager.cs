/*
 * Sends player feedback text to the game server and reports the result in a dialog. DoSend
 * validates and stores the text, then connects. NetRequestSend sends the stored text once
 * connected, or NetSendFail reports a failed connection. NetReceiveCustomService handles the
 * server's reply code.
 */
using UnityEngine;
using System;

[Serializable]
public class CustomServiceManager
{
    [NonSerialized]
    private static CustomServiceManager mInstance = null;
    
    // 发送字符限制
    [NonSerialized]
    public const int SEND_MAX_INPUT_LEN = 100;
    
    // 上传内容
    private string mContent = string.Empty;
    
    // 构造函数
    public CustomServiceManager()
    {
    	        
    }
    
    // 获取实例
    public static CustomServiceManager Instance()
    {
        if (mInstance == null) mInstance = new CustomServiceManager();
        return mInstance;
    }
    
    // 处理网络接收
    public virtual void NetReceiveCustomService(G2C_SendCustomService serverMsg, uint msgCode)
    {
        // A null reply returns before the connection is ended or the loading dialog is cancelled.
        if (serverMsg == null) return;
        Singleton<NetworkManager>.Instance().EndClient();  
        SystemCaller.Instance().CancelLoadingDialog();     
                
        // Code 1 and code 1018 show dialogs that share a title and a button and differ only in the
        // body text. Any other code only ends the connection.
        switch (msgCode)
        {
        // 成功
        case 1:
            SendResultPop(GameMessageManager.Instance().GetString(1250),
                        GameMessageManager.Instance().GetString(1252),
                        GameMessageManager.Instance().GetString(1020));
            break;
        // 失败
        case 1018:
            SendResultPop(GameMessageManager.Instance().GetString(1250),
                        GameMessageManager.Instance().GetString(1251),
                        GameMessageManager.Instance().GetString(1020));
            break;
        }
    }
    
    // 发送
    public virtual string DoSend(string Content)
    {
        // 非法上传
        if (string.IsNullOrEmpty(Content) || Content.Length > SEND_MAX_INPUT_LEN) 
        	return GameMessageManager.Instance().GetString(1249);
        
        // 记录数据
        mContent = Content;
        Debug.LogError("DoSend content:" + mContent);
        // 向服务器提交用户意见
        ConnectToDo ctod = new ConnectToDo ();
        // The text is read back from mContent when NetRequestSend runs after the connection, so a
        // second DoSend before then replaces it.
        ctod.mToDo = NetRequestSend;
        ctod.mFailToDo = NetSendFail;
        LoginManager.Instance().ConnectServer(ctod);
       
       // An empty return means the text was accepted. Otherwise the caller receives message 1249,
       // for example for empty text or text of 101 or more characters.
       return string.Empty;      
    }
    
    // 发送结果弹出框
    private void SendResultPop(string title, string text, string okText)
    {
        // 设置弹出框
        CallSysDialog sysDialog = new CallSysDialog();
        sysDialog.mTitle = title;
        sysDialog.mText = text;
        sysDialog.mOKText = okText;
        SystemCaller.Instance().CreateWarningDialog(sysDialog);
    }
    
    // 发送失败
    private void NetSendFail()
    {
        CallSysDialog sysDialog = new CallSysDialog();
        sysDialog.mTitle = GameMessageManager.Instance().GetString(1250);
        sysDialog.mText = GameMessageManager.Instance().GetString(1253);
        sysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(sysDialog);
    }
    
    // 发送请求
    private void NetRequestSend()
    {
        // Without a game-server client, nothing is sent and no dialog is shown.
        if (G.GameClient_GS != null)
        {
            Debug.LogError("NetRequestSend content:" + mContent);
            G.GameClient_GS.SendData((uint)EClientDataType.CDT_SEND_CUSTOM_SERVICE, new C2G_SendCustomService(mContent));
        }
    }
}
