using System.Collections.Generic;

/// <summary>
/// The gem meals (config/GemCfg/GemCfg) in table order. The gem shop lists the valid ones; a gem
/// shortfall is ordered as the smallest valid meal that covers it.
/// </summary>
public class GemCfgManager
{
    private const string CONFIG_PATH = "config/GemCfg/GemCfg";

    private static GemCfgManager mInstance = null;

    private List<GemCfg> mCfgList = new List<GemCfg>();

    public static GemCfgManager Instance()
    {
        if (mInstance == null) mInstance = new GemCfgManager();
        return mInstance;
    }

    /// <summary>
    /// Reads the table afresh (the game's start and the gem shop page both call it).
    /// </summary>
    public void Initialize()
    {
        // Cleared first so a second Initialize does not duplicate rows.
        mCfgList.Clear();
        ConfigXml xml = new ConfigXml(CONFIG_PATH);
        while (xml.FindChildNode("Gem"))
        {
            GemCfg cfg = new GemCfg();
            cfg.mIAPCode = (uint)xml.GetChildAttrib_Int("iapCode");
            cfg.mGemCount = xml.GetChildAttrib_Int("gemCount");
            // Any non-zero value counts as valid.
            cfg.mValid = xml.GetChildAttrib_Int("valid") != 0;
            mCfgList.Add(cfg);
        }
        xml.Close();
    }

    /// <summary>
    /// The valid meals in table order, in a new list (the caller clears it).
    /// </summary>
    public List<GemCfg> GetValidCfgList()
    {
        // A new list each call; changing it leaves the table untouched.
        List<GemCfg> list = new List<GemCfg>();
        for (int i = 0; i < mCfgList.Count; i++)
        {
            if (mCfgList[i].mValid)
                list.Add(mCfgList[i]);
        }
        return list;
    }

    /// <summary>
    /// The IAP code of the valid meal with the fewest gems that still gives at least gem gems; the
    /// biggest meal when none gives that many; 0 when there is no meal.
    /// </summary>
    public int GetTheFitableMeal(int gem)
    {
        GemCfg fit = null;
        GemCfg biggest = null;
        for (int i = 0; i < mCfgList.Count; i++)
        {
            GemCfg cfg = mCfgList[i];
            if (!cfg.mValid)
                continue;
            // Ties keep the earlier meal in table order.
            if (biggest == null || cfg.mGemCount > biggest.mGemCount)
                biggest = cfg;
            // Meals of 60, 300 and 680 gems: 200 gives the 300 meal, 1000 gives the 680 meal.
            if (cfg.mGemCount >= gem && (fit == null || cfg.mGemCount < fit.mGemCount))
                fit = cfg;
        }
        if (fit == null)
            fit = biggest;
        // 0 only when no meal is valid.
        return fit == null ? 0 : (int)fit.mIAPCode;
    }
}
