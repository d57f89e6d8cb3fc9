using UnityEngine;

/// <summary>
/// The video quality of this device: detected once from the screen and kept in the player's
/// settings. Render textures (mirrors) are used at high quality only.
/// </summary>
public class QualitySettingManager
{
    public enum EQualityLevel
    {
        Low = 0,
        Middle,
        High,
    }

    const string QUALITY_LEVEL_KEY = "QualityLevel";

    private static QualitySettingManager mInstance = null;

    private EQualityLevel mLevel = EQualityLevel.High;

    public static QualitySettingManager Instance()
    {
        if (mInstance == null) mInstance = new QualitySettingManager();
        return mInstance;
    }

    public bool IsUseRenderTexture()
    {
        return mLevel == EQualityLevel.High;
    }

    public void Detect()
    {
        // The value -1 means no level is saved yet, so the screen is measured only until a level
        // has been stored.
        int level = PlayerSettingsManager.Instance().GetInt(QUALITY_LEVEL_KEY, -1);
        if (level < 0)
        {
            int pixels = Screen.width * Screen.height;
            // For example, 1920x1080 is 2,073,600 pixels and gives High. 1024x600 is 614,400 and
            // gives Middle, since it is at least 384,000. 480x320 is 153,600 and gives Low.
            if (pixels >= 1280 * 720)
                level = (int)EQualityLevel.High;
            else if (pixels >= 800 * 480)
                level = (int)EQualityLevel.Middle;
            else
                level = (int)EQualityLevel.Low;

            PlayerSettingsManager.Instance().SetInt(QUALITY_LEVEL_KEY, level);
            PlayerSettingsManager.Instance().Save();
        }
        // Any stored level other than High turns off render textures and anisotropic filtering.
        mLevel = (EQualityLevel)level;
    }

    /// <summary>
    /// Run at each scene start: the textures of the new scene get the filtering of the level.
    /// </summary>
    public void UpdateTextureAnisoLevel()
    {
        QualitySettings.anisotropicFiltering = mLevel == EQualityLevel.High ? AnisotropicFiltering.Enable : AnisotropicFiltering.Disable;
    }
}
