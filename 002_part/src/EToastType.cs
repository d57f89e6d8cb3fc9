/// <summary>
/// Toast positions; Bottom is the only one defined, with value 0.
/// </summary>
public enum EToastType
{
    Bottom,
}
