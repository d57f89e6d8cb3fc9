public class Player
{
    public PlayerCraft GetPlayerCraft() { return default; }
}
