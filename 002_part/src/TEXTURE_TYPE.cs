/// <summary>
/// Declares no members, so zero, its default, is its only named-free value.
/// </summary>
public enum TEXTURE_TYPE
{
}
