/// <summary>
/// The data a match starts with, by name (e.g. "Rank" -> RankGameData).
/// </summary>
public class GameCtrlData : ParamTable
{
}
