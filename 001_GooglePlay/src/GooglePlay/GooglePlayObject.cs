using UnityEngine;
using GooglePlay;

/// <summary>
/// The scene object of the Google Play bridge: the game's calls go out through AndroidGooglePlay,
/// and the Java side answers by UnitySendMessage(OBJECT_NAME, method, arg) to the methods below.
/// </summary>
public class GooglePlayObject : MonoBehaviour
{
    /// <summary>
    /// The name the Java side sends its answers to.
    /// </summary>
    public const string OBJECT_NAME = "GooglePlayObject";

    /// <summary>
    /// Separator of the parts of a purchase answer: sku, purchase json, signature.
    /// </summary>
    private const char PURCHASE_SPLIT = '\n';

    /// <summary>
    /// False until the Java side answers OnInitResult with "1"; any later answer other than "1"
    /// sets it back to false.
    /// </summary>
    private bool mIsInit = false;

    public bool pIsInit
    {
        get { return mIsInit; }
    }

    public void Purchase(string sku, string payload)
    {
        AndroidGooglePlay.Instance().Purchase(sku, payload);
    }

    /// <summary>
    /// Java: the billing setup finished, "1" when it is ready.
    /// </summary>
    public void OnInitResult(string result)
    {
        mIsInit = result == "1";
    }

    /// <summary>
    /// Java: a purchase was paid; "sku\njson\nsignature".
    /// </summary>
    public void OnPurchaseSucceeded(string purchase)
    {
        // Split into at most three parts, so newlines after the second stay in the signature. An
        // answer with fewer than two newlines leaves parts too short for the indexes below.
        string[] parts = purchase.Split(new char[] { PURCHASE_SPLIT }, 3);
        // Either consumed or turned into a failed result; see LogicGooglePlay.OnPurchaseSucceeded.
        LogicGooglePlay.instance.OnPurchaseSucceeded(parts[0], parts[1], parts[2]);
    }

    /// <summary>
    /// Java: a purchase was not paid (cancelled, refused, failed); the sku.
    /// </summary>
    public void OnPurchaseFailed(string sku)
    {
        LogicGooglePlay.instance.OnPurchaseFailed(sku);
    }

    /// <summary>
    /// Java: a paid purchase was consumed; the sku.
    /// </summary>
    public void OnConsumeSucceeded(string sku)
    {
        LogicGooglePlay.instance.OnConsumeSucceeded(sku);
    }
}
