using System.Collections.Generic;

/// <summary>
/// The characters of the character table (config/Character/Character), which of them the player
/// owns and the current one; ownership and the current character are saved through
/// PlayerSettingsManager. The first character of the table is the starter.
/// </summary>
public class CharacterManager
{
    const string CHARACTER_CFG = "config/Character/Character";
    const string OWNED_CHARACTER = "CharacterManager_Owned_";
    const string CUR_CHARACTER = "CharacterManager_CurCharacter";

    private static CharacterManager mInstance = null;
    public static CharacterManager Instance()
    {
        if (mInstance == null) mInstance = new CharacterManager();
        return mInstance;
    }

    List<Character> mCharacterList = new List<Character>();
    int mCurCharacterId;

    CharacterManager()
    {
        // Read before the table loads. 0 means no character has been chosen yet, and Initialize
        // treats that as a new player.
        mCurCharacterId = PlayerSettingsManager.Instance().GetInt(CUR_CHARACTER, 0);
    }

    /// <summary>
    /// Loads the table; a new player gets the starter character as owned and current.
    /// </summary>
    public void Initialize()
    {
        // Cleared first, so calling Initialize again does not double the list.
        mCharacterList.Clear();
        ConfigXml configXml = new ConfigXml(CHARACTER_CFG);
        if (!configXml.IsValid()) return;
        if (!configXml.FindNode("Character")) return;
        if (!configXml.IntoNode()) return;
        while (configXml.FindNode("ELEM"))
        {
            Character character = new Character();
            character.mID = configXml.GetAttrib_UInt("ID", 0);
            character.mSkillType = (ESkillType)configXml.GetAttrib_Int("SkillType", 0);
            character.mSkillRatio = configXml.GetAttrib_Float("SkillRatio", 0);
            mCharacterList.Add(character);
        }
        configXml.Close();

        // Runs only for a new player and a non-empty table; an empty table leaves the current id
        // at 0.
        if (mCurCharacterId == 0 && mCharacterList.Count > 0)
        {
            mCurCharacterId = (int)mCharacterList[0].mID;
            PlayerSettingsManager.Instance().SetInt(CUR_CHARACTER, mCurCharacterId);
            UnlockCharacter(mCurCharacterId);
        }
    }

    public void UnlockCharacter(int id)
    {
        // Already owned: nothing is saved and the achievement count is not sent again.
        if (IsOwnedCharacter(id)) return;

        PlayerSettingsManager.Instance().SetBoolean(OWNED_CHARACTER + id, true);
        PlayerSettingsManager.Instance().Save();

        // Only rows of the table are counted, so an owned id that is not in the table adds
        // nothing.
        int count = 0;
        for (int i = 0; i < mCharacterList.Count; i++)
            if (IsOwnedCharacter((int)mCharacterList[i].mID)) count++;
        AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockRoleCnt, (uint)count);
    }

    public bool IsOwnedCharacter(int id)
    {
        return PlayerSettingsManager.Instance().GetBoolean(OWNED_CHARACTER + id, false);
    }

    /// <summary>
    /// The current character, or null when the table has no such id.
    /// </summary>
    public Character GetCurCharacter()
    {
        for (int i = 0; i < mCharacterList.Count; i++)
            if (mCharacterList[i].mID == mCurCharacterId)
                return mCharacterList[i];
        return null;
    }

    /// <summary>
    /// The chance (0..1) of the current character's skill of this type; 0 when it has another skill.
    /// </summary>
    public float GetCurCharacterSkillRatio(ESkillType type)
    {
        Character character = GetCurCharacter();
        // Also 0 when there is no current character, for example before Initialize or with an id
        // not in the table.
        if (character == null || character.mSkillType != type) return 0;
        return character.mSkillRatio;
    }
}
