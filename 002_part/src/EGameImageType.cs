/// <summary>
/// Image kinds: none, chat images and other images, with None as 0.
/// </summary>
public enum EGameImageType
{
    None,
    ChatImage,
    OtherImage,
}
