/// <summary>
/// The role gift bag's offer page (character 2).
/// </summary>
[System.Serializable]
public class UipGiftRole : UipGiftBagPage
{
    protected override void Order()
    {
        // True: confirmed here, as for the other bag pages.
        PlayerInfoManager.Instance().OrderRoleBag(true);
    }
}
