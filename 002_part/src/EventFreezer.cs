public class EventFreezer
{
    private static EventFreezer mInstance = null;
    public static EventFreezer Instance()
    {
        if (mInstance == null) mInstance = new EventFreezer();
        return mInstance;
    }
    public void TickFreezeEvent(float deltaTime) { }
}
