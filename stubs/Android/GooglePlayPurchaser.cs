// Stand-in for the device's Java billing purchaser (Google Play): answers every purchase unpaid unless a test's own call says paid.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace com.FendaVex.IABForGooglePlay
{
    /// <summary>
    /// Static Java methods reached through AndroidJavaClass.CallStatic. Answers go to the game as
    /// UnitySendMessage to the GooglePlayObject: OnInitResult("1"), OnPurchaseFailed(sku),
    /// OnPurchaseSucceeded("sku\njson\nsignature"), OnConsumeSucceeded(sku).
    /// </summary>
    public class GooglePlayPurchaser
    {
        private const string UNITY_OBJECT = "GooglePlayObject";

        /// <summary>
        /// False: every purchase is answered unpaid. Only a test's own code sets it true.
        /// </summary>
        public static bool AnswerPaid = false;

        /// <summary>
        /// The skus asked for, in order.
        /// </summary>
        public static readonly List<string> PurchaseRequests = new List<string>();

        // Paid purchases not yet consumed: purchase json -> sku.
        private static readonly Dictionary<string, string> mOwned = new Dictionary<string, string>();

        private static int mOrderNumber = 0;

        public static void SetDebugMode(int debugMode)
        {
        }

        public static void Init(string base64EncodedPublicKey, int requestCode)
        {
            // Always answers success and ignores the key, unlike Google Play, whose setup can
            // fail.
            UnitySendMessage("OnInitResult", "1");
        }

        public static void Purchase(string sku, string payload)
        {
            PurchaseRequests.Add(sku);

            if (!AnswerPaid)
            {
                UnitySendMessage("OnPurchaseFailed", sku);
                return;
            }

            ++mOrderNumber;
            string json = "{\"orderId\":\"standin." + mOrderNumber + "\",\"productId\":\"" + sku
                + "\",\"purchaseState\":0,\"developerPayload\":\"" + payload + "\"}";
            string sign;
            // A SHA-256 hash, not Google Play's RSA signature, so it fails a check against the
            // public key.
            using (SHA256 sha = SHA256.Create())
            {
                sign = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(json)));
            }

            mOwned[json] = sku;
            UnitySendMessage("OnPurchaseSucceeded", sku + "\n" + json + "\n" + sign);
        }

        public static void Consume(string jsonPurchaseInfo, string sign)
        {
            string sku;
            if (mOwned.TryGetValue(jsonPurchaseInfo, out sku))
            {
                mOwned.Remove(jsonPurchaseInfo);
                UnitySendMessage("OnConsumeSucceeded", sku);
            }
        }

        public static void Dispose()
        {
            mOwned.Clear();
        }

        private static void UnitySendMessage(string method, string arg)
        {
            GameObject obj = GameObject.Find(UNITY_OBJECT);
            if (obj == null)
            {
                Debug.LogError("UnitySendMessage: no object " + UNITY_OBJECT);
                return;
            }

            obj.SendMessage(method, arg);
        }
    }
}
