/// <summary>
/// Holds one shared static float that any code can read or set; it starts at 0.
/// </summary>
public class GameParam
{
    public static float mCurrentRotio;
}
