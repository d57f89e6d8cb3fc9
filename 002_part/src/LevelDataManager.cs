using System.Collections.Generic;

/// <summary>
/// The level table (config/LevelData/LevelData), loaded when the instance is made.
/// </summary>
public class LevelDataManager : Singleton<LevelDataManager>
{
    const string LEVEL_DATA_CFG = "config/LevelData/LevelData";

    List<LevelData> mDataList = new List<LevelData>();

    /// <summary>
    /// The table is read once, here; GetData never reloads it.
    /// </summary>
    public LevelDataManager()
    {
        LoadTable();
    }

    void LoadTable()
    {
        ConfigXml configXml = new ConfigXml(LEVEL_DATA_CFG);
        // A missing or unreadable file, or no LevelData node, leaves the table empty, so GetData
        // gives null for every id.
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("LevelData")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            LevelData data = new LevelData();
            // Missing attributes give 0. Rows with duplicate IDs are all kept, and GetData returns
            // the first.
            data.mId = configXml.GetAttrib_Int("ID", 0);
            data.mLevelId = configXml.GetAttrib_Int("LevelID", 0);
            data.mMapTexture = configXml.GetAttrib("MapTexture");
            mDataList.Add(data);
        }
        configXml.Close();
    }

    /// <summary>
    /// The level of this map id, or null when the table has none.
    /// </summary>
    public LevelData GetData(int id)
    {
        for (int i = 0; i < mDataList.Count; i++)
            if (mDataList[i].mId == id)
                return mDataList[i];
        return null;
    }
}
