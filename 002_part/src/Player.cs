/// <summary>
/// A racer; its craft is the car it drives.
/// </summary>
public class Player
{
    private PlayerCraft mCraft;

    /// <summary>
    /// The craft is set only here; there is no setter.
    /// </summary>
    public Player(PlayerCraft craft)
    {
        mCraft = craft;
    }

    public PlayerCraft GetPlayerCraft()
    {
        return mCraft;
    }
}
