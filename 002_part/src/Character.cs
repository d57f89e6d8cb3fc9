public class Character
{
    public uint GetCharacterID() { return default; }
}
