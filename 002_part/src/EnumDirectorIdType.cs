/// <summary>
/// The race directors (CareerChildData.mDirectorId).
/// </summary>
public enum EnumDirectorIdType
{
    RANK,
}
