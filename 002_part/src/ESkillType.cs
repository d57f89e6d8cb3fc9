public enum ESkillType
{
    ST_FreeProp,
}
