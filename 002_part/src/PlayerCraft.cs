public class PlayerCraft
{
    public void UpdateShadowPos() { }
}
