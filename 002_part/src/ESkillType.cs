/// <summary>
/// The skills of characters and pets (the skill column of their tables; 0 is no skill).
/// </summary>
public enum ESkillType
{
    /// <summary>
    /// Starts at 1 because 0 in the tables means no skill.
    /// </summary>
    ST_FreeProp = 1,
}
