/// <summary>
/// Chooses whether FancyStyleConverter reads only digit-and-comma tags or also "img" image tags.
/// </summary>
public enum EConvertType
{
    Text,
    TextAndImage,
}
