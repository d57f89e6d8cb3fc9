public class UiViewportBox : UiControl
{
    public void ShowCraft(int carId) { }
    public void ShowCharacter(int characterId) { }
    public void ShowPet(int petId) { }
    public void PlayCharacterAnim(ECharacterAnimType type) { }
    public void Release() { }
    public void Destroy() { }
}
