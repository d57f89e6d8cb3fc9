public class SoundManager : Singleton<SoundManager>
{
    public void PlayGuiSound(ESndUiSound sound) { }
    public void PlaySound(ESndGameSound sound) { }
    public void OnChangeSceneListener() { }
    public void OnBeforeSceneDestroy() { }
}
