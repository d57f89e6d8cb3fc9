public class PopMessageManager : Singleton<PopMessageManager>
{
    public void PopGiftBag() { }
}
