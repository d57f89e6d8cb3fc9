/// <summary>
/// Global screen effect: the wrong-way icon drawn over the player camera while shown.
/// </summary>
public class SEReverseIcon : ScreenEffect
{
    public SEReverseIcon()
    {
        // This uses the same unlit transparent shader as the other screen effects; only the
        // texture differs.
        mRenderer.Create("Unlit/Transparent", "ScreenEffect/ReverseIcon");
    }
}
