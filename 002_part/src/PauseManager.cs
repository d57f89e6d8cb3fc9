public class PauseManager : Singleton<PauseManager>
{
    public void Pause() { }
    public void Resume() { }
}
