/// <summary>
/// The mode GameCtrlManager records: NotPlaying outside a match, which AbortMatch sets again.
/// </summary>
public enum EGameCtrlMode
{
    NotPlaying,
    Tutorial,
    Rank,
}
