namespace GooglePlay
{
    public enum EGPCALLBACK_TYPE
    {
        BUY_RESULT,
    }
}
