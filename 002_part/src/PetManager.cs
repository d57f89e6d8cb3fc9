using System.Collections.Generic;

/// <summary>
/// The pets of the pet table (config/Pet/Pet), which of them the player owns and the current one
/// (0: no pet); ownership and the current pet are saved through PlayerSettingsManager.
/// </summary>
public class PetManager
{
    const string PET_CFG = "config/Pet/Pet";
    const string OWNED_PET = "PetManager_Owned_";
    const string CUR_PET = "PetManager_CurPet";

    private static PetManager mInstance = null;
    public static PetManager Instance()
    {
        if (mInstance == null) mInstance = new PetManager();
        return mInstance;
    }

    // One pet of the table, with its skill.
    class Pet
    {
        public uint mID;
        public ESkillType mSkillType;
        public float mSkillRatio;
    }

    List<Pet> mPetList = new List<Pet>();
    uint mCurPetId;

    PetManager()
    {
        // The current pet is read once, when the instance is made.
        mCurPetId = (uint)PlayerSettingsManager.Instance().GetInt(CUR_PET, 0);
    }

    public void Initialize()
    {
        // Cleared first, so a second Initialize does not duplicate rows. A missing or bad file
        // leaves no pets, and every skill ratio is then 0.
        mPetList.Clear();
        ConfigXml configXml = new ConfigXml(PET_CFG);
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("Pet")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            Pet pet = new Pet();
            pet.mID = configXml.GetAttrib_UInt("ID", 0);
            // A missing attribute gives 0 for the id, the skill type and the ratio.
            pet.mSkillType = (ESkillType)configXml.GetAttrib_Int("SkillType", 0);
            pet.mSkillRatio = configXml.GetAttrib_Float("SkillRatio", 0);
            mPetList.Add(pet);
        }
        configXml.Close();
    }

    /// <summary>
    /// Pets have nothing that runs over time outside a race.
    /// </summary>
    public void Tick(float deltaTime)
    {
    }

    public bool IsOwnedPet(uint id)
    {
        // One key per pet; pet 3 is saved under "PetManager_Owned_3".
        return PlayerSettingsManager.Instance().GetBoolean(OWNED_PET + id, false);
    }

    public void UnlockPet(uint id)
    {
        // Already owned: nothing is written.
        if (IsOwnedPet(id)) return;

        PlayerSettingsManager.Instance().SetBoolean(OWNED_PET + id, true);
        PlayerSettingsManager.Instance().Save();
    }

    public uint GetCurPetID()
    {
        return mCurPetId;
    }

    /// <summary>
    /// The chance (0..1) of the current pet's skill of this type; 0 without a pet or for another skill.
    /// </summary>
    public float GetCurPetSkillRatio(ESkillType type)
    {
        for (int i = 0; i < mPetList.Count; i++)
        {
            // The first row with the id decides. A current id of 0, or one missing from the table,
            // gives 0.
            if (mPetList[i].mID == mCurPetId)
                return mPetList[i].mSkillType == type ? mPetList[i].mSkillRatio : 0;
        }
        return 0;
    }
}
