using System.Collections.Generic;

/// <summary>
/// The car table (config/CraftData/CraftData), loaded when the instance is made.
/// </summary>
public class CraftDataManager : Singleton<CraftDataManager>
{
    const string CRAFT_DATA_CFG = "config/CraftData/CraftData";

    List<CraftData> mDataList = new List<CraftData>();

    public CraftDataManager()
    {
        LoadTable();
    }

    void LoadTable()
    {
        ConfigXml configXml = new ConfigXml(CRAFT_DATA_CFG);
        // A missing table leaves the list empty: GetData then gives null for every id, and
        // GetAllData gives null.
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("CraftData")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            CraftData data = new CraftData();
            data.mCarID = configXml.GetAttrib_Int("CarID", 0);
            data.mCarPrice = configXml.GetAttrib_Int("CarPrice", 0);
            mDataList.Add(data);
        }
        configXml.Close();
    }

    /// <summary>
    /// The car with this id, or null when the table has none.
    /// </summary>
    public CraftData GetData(int id)
    {
        // Linear search; when ids are duplicated, the first row wins.
        for (int i = 0; i < mDataList.Count; i++)
            if (mDataList[i].mCarID == id)
                return mDataList[i];
        return null;
    }

    /// <summary>
    /// Every car in table order, or null when the table did not load.
    /// </summary>
    public CraftData[] GetAllData()
    {
        if (mDataList.Count == 0) return null;
        // A copy, so callers changing the array leave the table as it is.
        return mDataList.ToArray();
    }
}
