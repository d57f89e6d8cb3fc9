/// <summary>
/// Holds back events for a while; the root ticks the remaining freeze time every unpaused frame.
/// </summary>
public class EventFreezer
{
    private static EventFreezer mInstance = null;

    private float mFreezeTime = 0f;

    public static EventFreezer Instance()
    {
        if (mInstance == null) mInstance = new EventFreezer();
        return mInstance;
    }

    public void TickFreezeEvent(float deltaTime)
    {
        // Not frozen: nothing to tick.
        if (mFreezeTime <= 0f)
            return;
        mFreezeTime -= deltaTime;
        // An overshooting frame leaves exactly zero: 0.1 left and a 0.3 frame give 0, not -0.2.
        if (mFreezeTime < 0f)
            mFreezeTime = 0f;
    }
}
