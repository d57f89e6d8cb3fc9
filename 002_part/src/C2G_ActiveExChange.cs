// CD-key 兑换请求
public class C2G_ActiveExChange
{
    private string mCdkey = string.Empty;

    /// <summary>
    /// Without an argument, GetCdkey returns the empty string set at initialization.
    /// </summary>
    public C2G_ActiveExChange() { }

    public C2G_ActiveExChange(string cdkey)
    {
        mCdkey = cdkey;
    }

    public string GetCdkey()
    {
        return mCdkey;
    }
}
