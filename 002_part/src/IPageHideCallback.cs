/// <summary>
/// Callback told when a page has been hidden or shown.
/// </summary>
public interface IPageHideCallback
{
    void OnPageHidden();
    void OnPageShowed();
}
