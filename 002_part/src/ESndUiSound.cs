/// <summary>
/// UI sound ids; Purchase is the only one, with value 0.
/// </summary>
public enum ESndUiSound
{
    Purchase,
}
