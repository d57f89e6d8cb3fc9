/// <summary>
/// The notify part of the Http client.
/// </summary>
public partial class HttpClientBase
{
    /// <summary>
    /// Tells every registered notify of a request that has no callback of its own.
    /// </summary>
    private void Notify_OnHttpResponse(HttpRequest request)
    {
        // Removals during the loop wait for EndNotify, so the shifting index skips no notify.
        mNotifyList.BeginNotify();
        for (int i = 0; i < mNotifyList.Count; ++i)
        {
            mNotifyList[i].OnHttpResponse(request);
        }
        mNotifyList.EndNotify();
    }
}
