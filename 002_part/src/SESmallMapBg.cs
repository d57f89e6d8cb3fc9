/// <summary>
/// Global screen effect: the small map background drawn over the player camera while shown.
/// </summary>
public class SESmallMapBg : ScreenEffect
{
    public SESmallMapBg()
    {
        // The shader matches the other screen effects; only the small map texture differs.
        mRenderer.Create("Unlit/Transparent", "ScreenEffect/SmallMapBg");
    }
}
