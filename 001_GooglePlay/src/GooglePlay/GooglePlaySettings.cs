namespace GooglePlay
{
    public class GooglePlaySettings : BaseSettings
    {
        public static GooglePlaySettings Instance { get; }
        public bool pDebugMode { get; }
        public string pBase64EncodedPublicKey { get; }
        public int pRequestCode { get; }
    }
}
