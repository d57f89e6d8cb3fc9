/// <summary>
/// One race of a mode: the director (EnumDirectorIdType) that runs it.
/// </summary>
public class CareerChildData
{
    /// <summary>
    /// Unsigned id of the director that runs this race.
    /// </summary>
    public uint mDirectorId;
}
