// 服务器公告：开关 1 为自动弹出；类型 2 的确定会打开链接
public class G2C_NoticeMsg
{
    /// <summary>
    /// Public bytes that are filled apart from the constructor, which sets only the title, content
    /// and link.
    /// </summary>
    public byte ucSwitch;
    public byte ucDialogType;
    private string mTitle = string.Empty;
    private string mContent = string.Empty;
    /// <summary>
    /// Empty by default; GetLink returns it unchanged.
    /// </summary>
    private string mLink = string.Empty;

    public G2C_NoticeMsg() { }

    public G2C_NoticeMsg(string title, string content, string link)
    {
        mTitle = title;
        mContent = content;
        mLink = link;
    }

    public string GetContent()
    {
        return mContent;
    }

    public string GetTitle()
    {
        return mTitle;
    }

    public string GetLink()
    {
        return mLink;
    }
}
