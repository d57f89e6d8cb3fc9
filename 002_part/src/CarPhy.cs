/// <summary>
/// Declares a nested enum whose only value is STATIC.
/// </summary>
public class CarPhy
{
    public enum EUPDATE_CUBE_MAP_TYPE
    {
        STATIC,
    }
}
