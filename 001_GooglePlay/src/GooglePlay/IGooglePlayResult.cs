/// <summary>
/// Listener of LogicGooglePlay: told of each result of the Google Play side.
/// </summary>
public interface IGooglePlayResult
{
    /// <summary>
    /// For BUY_RESULT, msg is the product (sku) bought or not.
    /// </summary>
    void OnSDKResult(GooglePlay.EGPCALLBACK_TYPE type, bool success, string msg);
}
