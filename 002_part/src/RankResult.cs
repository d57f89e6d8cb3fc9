/// <summary>
/// The last top list received and when (Time.realtimeSinceStartup).
/// </summary>
public class RankResult
{
    public G2C_TopList list;
    /// <summary>
    /// Compare this with Time.realtimeSinceStartup to judge how old the list is.
    /// </summary>
    public float getTime;
}
