public partial class HttpClientBase
{
    private void Notify_OnHttpResponse(HttpRequest request) { }
}
