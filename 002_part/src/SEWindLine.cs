/// <summary>
/// Global screen effect: the wind lines drawn over the player camera while shown.
/// </summary>
public class SEWindLine : ScreenEffect
{
    public SEWindLine()
    {
        // The shader matches the other screen effects; only the wind line texture differs.
        mRenderer.Create("Unlit/Transparent", "ScreenEffect/WindLine");
    }
}
