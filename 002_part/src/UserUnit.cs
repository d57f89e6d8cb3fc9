/// <summary>
/// The player as the ranking knows them: name, mobile number and best uploaded score.
/// </summary>
public class UserUnit
{
    /// <summary>
    /// The strings start empty rather than null.
    /// </summary>
    public string mMobileNum = string.Empty;
    public string mCharName = string.Empty;
    /// <summary>
    /// Unsigned, so a score is never negative.
    /// </summary>
    public uint mBestScore;
}
