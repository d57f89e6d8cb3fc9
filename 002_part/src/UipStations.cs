public class UipStations : UiPage
{
    public void FlushGetAward() { }
}
