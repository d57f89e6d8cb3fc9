// 发送客服意见
public class C2G_SendCustomService
{
    private string mContent = string.Empty;

    public C2G_SendCustomService() { }

    /// <summary>
    /// The feedback text is stored as given; the default constructor leaves it empty.
    /// </summary>
    public C2G_SendCustomService(string content)
    {
        mContent = content;
    }

    public string GetContent()
    {
        return mContent;
    }
}
