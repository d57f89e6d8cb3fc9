/// <summary>
/// Three render positions, top, center and bottom, with values 0 to 2.
/// </summary>
public enum EFancyRenderType
{
    Top,
    Center,
    Bottom,
}
