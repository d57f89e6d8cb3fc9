/*
 * Holds the Google Play billing settings as a Unity settings asset and serves one lazily loaded
 * copy through Instance. The public m-fields are the serialized values, and the p-properties are
 * read-only views of them.
 */
using UnityEngine;

namespace GooglePlay
{
    /// <summary>
    /// Google Play settings asset (Resources/SDKSettings/GooglePlaySettings); the defaults below
    /// when no asset is there.
    /// </summary>
    public class GooglePlaySettings : BaseSettings
    {
        private const string SETTINGS_ASSET_NAME = "GooglePlaySettings";
        private const string SETTINGS_PATH = "Assets/Resources/SDKSettings";
        private const string SETTINGS_ASSET_EXTENSION = ".asset";

        private static GooglePlaySettings mInstance;

        public bool mDebugMode = false;
        public string mBase64EncodedPublicKey = string.Empty;
        public int mRequestCode = 10001;

        public static GooglePlaySettings Instance
        {
            get
            {
                // The first read loads it through InstanceOf from the asset name, folder and
                // extension above; later reads return the cached object.
                if (null == mInstance)
                {
                    mInstance = InstanceOf<GooglePlaySettings>(SETTINGS_ASSET_NAME, SETTINGS_PATH, SETTINGS_ASSET_EXTENSION);
                }

                return mInstance;
            }
        }

        public bool pDebugMode
        {
            get { return mDebugMode; }
        }

        public string pBase64EncodedPublicKey
        {
            get { return mBase64EncodedPublicKey; }
        }

        public int pRequestCode
        {
            get { return mRequestCode; }
        }
    }
}
