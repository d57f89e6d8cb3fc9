/// <summary>
/// Click kinds; only None is defined, with value 0.
/// </summary>
public enum EMouseClickType
{
    None,
}
