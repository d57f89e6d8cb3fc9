/*
 * Forwards calls to static methods of two Android Java classes behind one lazily created shared
 * instance. Each Java class handle is created on first access of pGP or pGPToken and reused after
 * that. Init first pushes the debug flag, then passes the public key and request code from
 * GooglePlaySettings. Purchase, Consume and Dispose pass their arguments unchanged to the
 * purchaser class. InitAccount, Inventory, ClearToken and GetToken have empty bodies.
 */
using UnityEngine;
using CGUnity;
using GooglePlay;

namespace GooglePlay
{
public class AndroidGooglePlay
{
    private const string AndroidJavaGooglePlayClass = "com.FendaVex.IABForGooglePlay.GooglePlayPurchaser";
    private const string AndroidJavaGoogleTokenClass = "com.FendaVex.IABForGooglePlay.GooglePlayLogin";

    private static AndroidGooglePlay mInstance = null;
    private AndroidJavaClass mGooglePlayJava;
    private AndroidJavaClass mGooglePlayTokenJava;

    public AndroidGooglePlay()
    {
    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static AndroidGooglePlay Instance()
    {
        if (mInstance == null)
        {
            mInstance = new AndroidGooglePlay();
        }

        return mInstance;
    }

    public AndroidJavaClass pGP
    {
        get
        {
            if (null == mGooglePlayJava)
            {
                mGooglePlayJava = new AndroidJavaClass(AndroidJavaGooglePlayClass);
                if (null == mGooglePlayJava)
                    throw new MissingReferenceException(
                        string.Format ("AndroidGooglePlay failed to load {0} class", AndroidJavaGooglePlayClass));
            }
            return mGooglePlayJava;
        }
    }

    public AndroidJavaClass pGPToken
    {
        get
        {
            if (null == mGooglePlayTokenJava)
            {
                mGooglePlayTokenJava = new AndroidJavaClass(AndroidJavaGoogleTokenClass);
                if (null == mGooglePlayTokenJava)
                    throw new MissingReferenceException(
                        string.Format ("AndroidGooglePlay failed to load {0} class", AndroidJavaGoogleTokenClass));
            }
            return mGooglePlayTokenJava;
        }
    }

    public void SetDebugMode()
    {
        // The Java side receives the flag as an int: 1 for on, 0 for off.
        pGP.CallStatic("SetDebugMode", 
            new object[] { GooglePlaySettings.Instance.pDebugMode ? 1 : 0 });
    }

    public void InitAccount()
    {
    	
    }

    //Init
    public void Init()
    {
        // The debug flag is sent before the Java Init call, so it is already set when Init runs.
        SetDebugMode();
        pGP.CallStatic("Init", 
            new object[] { GooglePlaySettings.Instance.pBase64EncodedPublicKey, GooglePlaySettings.Instance.pRequestCode });
    }
    
    //Inventory
    public void Inventory()
    {
    }

    //Purchase
    public void Purchase(string strSKU, string payloadString)
    {
        pGP.CallStatic("Purchase", new object[] {strSKU, payloadString});
    }

    public void Consume(string jsonPurchaseInfo, string sign)
    {
        // The purchase JSON and its signature are passed straight through; nothing is checked on
        // this side.
        pGP.CallStatic("Consume", new object[] {jsonPurchaseInfo, sign});
    }

    public void Dispose()
    {
        pGP.CallStatic("Dispose");
    }

    public void ClearToken(string token)
    {
    }
    
    public void GetToken()
    {
    }
}

} //namespace GooglePlay
