public class QualitySettingManager
{
    private static QualitySettingManager mInstance = null;
    public static QualitySettingManager Instance()
    {
        if (mInstance == null) mInstance = new QualitySettingManager();
        return mInstance;
    }
    public bool IsUseRenderTexture() { return default; }
    public void Detect() { }
    public void UpdateTextureAnisoLevel() { }
}
