using System;
using UnityEngine;

public class UiManager : Singleton<UiManager>
{
    public UiPage GetUiPage(Type pageType) { return default; }
    public UiPage CreateUiPage(Type pageType) { return default; }
    public Font GetSkinFont() { return default; }
    public void Initialize() { }
    public void Update(float deltaTime) { }
    public void OnProcessPause() { }
    public void OnProcessResume() { }
    public void LoadUiPageOnLoadScene() { }
    public void OnDestroyScene() { }
    public void ShowNextPage(Type fromPage, string nextPageName) { }
}
