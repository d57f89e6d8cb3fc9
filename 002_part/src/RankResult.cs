public class RankResult
{
    public G2C_TopList list;
    public float getTime;
}
