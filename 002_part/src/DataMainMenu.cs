public class DataMainMenu
{
    public void SetMode(EGameCtrlMode mode) { }
}
