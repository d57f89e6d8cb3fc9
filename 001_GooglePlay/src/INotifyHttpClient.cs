/// <summary>
/// Registered on an HttpClientBase; told of each request that ended without its own callback.
/// </summary>
public interface INotifyHttpClient
{
    /// <summary>
    /// The request has finished (pIsFinish) or failed (pIsError); it is destroyed after this call.
    /// </summary>
    void OnHttpResponse(HttpRequest request);
}
