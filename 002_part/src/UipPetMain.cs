/// <summary>
/// A page the home screen goes to by name (UiManager.ShowNextPage); it has nothing of its own yet.
/// </summary>
[System.Serializable]
public class UipPetMain : UiPage
{
}
