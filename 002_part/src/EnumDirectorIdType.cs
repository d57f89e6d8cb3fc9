public enum EnumDirectorIdType
{
    RANK,
}
