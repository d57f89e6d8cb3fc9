/// <summary>
/// Offers a gift bag when the home screen shows: at most one per show, each bag once per run and
/// none during the first play (the tutorial has the screen).
/// </summary>
public class PopMessageManager : Singleton<PopMessageManager>
{
    public void PopGiftBag()
    {
        PlayerInfoManager info = PlayerInfoManager.Instance();
        if (info.GetIsFirstInGame())
            return;

        // The order sets priority: the first offer that applies wins, and the others wait for a
        // later show.
        if (!info.IsShowSB() && info.IsSpringBag())
            info.ShowSBInGarage();
        else if (info.IsRemindCar() && info.IsShowHighCarBag())
            info.RemindCar();
        else if (info.IsRemindItemBag() && info.IsItemBag())
            info.RemindItemBag();
    }
}
