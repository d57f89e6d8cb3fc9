public enum GemNumber
{
    GEMNUMBER_BUYPROP,
}
