/// <summary>
/// One character of the character table, with its skill.
/// </summary>
public class Character
{
    public uint mID;
    public ESkillType mSkillType;
    public float mSkillRatio;

    public uint GetCharacterID()
    {
        return mID;
    }
}
