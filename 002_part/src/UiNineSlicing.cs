public class UiNineSlicing
{
    public int mLeft;
    public int mRight;
}
