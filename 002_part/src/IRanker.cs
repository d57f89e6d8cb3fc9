/// <summary>
/// Receives ranking server replies, the score upload result and the IMSI.
/// </summary>
public interface IRanker
{
    void UpdateRankerText(G2C_GetRankInfo rankInfo);
    void UpdateWinnerList(G2C_WinnerList winnerList);
    void UpdateRanker(G2C_TopList topList);
    void UpdateRankScore(int result);
    void GetIMSI(string imsi);
}
