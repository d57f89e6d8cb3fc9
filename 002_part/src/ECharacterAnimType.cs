/// <summary>
/// Character animation kinds; Drive is the only one defined, with value 0.
/// </summary>
public enum ECharacterAnimType
{
    Drive,
}
