public class CharacterManager
{
    private static CharacterManager mInstance = null;
    public static CharacterManager Instance()
    {
        if (mInstance == null) mInstance = new CharacterManager();
        return mInstance;
    }
    public void Initialize() { }
    public void UnlockCharacter(int id) { }
    public bool IsOwnedCharacter(int id) { return default; }
    public Character GetCurCharacter() { return default; }
    public float GetCurCharacterSkillRatio(ESkillType type) { return default; }
}
