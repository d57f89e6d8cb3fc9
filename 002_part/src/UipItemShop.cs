/// <summary>
/// The prop shop: the count of each of the four props and a button that buys a pack of it with
/// gold (PlayerInfoManager.PopBuyProp); Cancel closes the shop.
/// </summary>
[System.Serializable]
public class UipItemShop : UiPage, IPropertyUpdate
{
    public UiLabel mSkyFlyCount;
    public UiLabel mAccCount;
    public UiLabel mMagnetCount;
    public UiLabel mShieldCount;
    public UiButton mSkyFlyBtn;
    public UiButton mAccBtn;
    public UiButton mMagnetBtn;
    public UiButton mShieldBtn;
    public UiButton mCancelBtn;

    public override void CreateChild()
    {
        AddControl(mSkyFlyCount);
        AddControl(mAccCount);
        AddControl(mMagnetCount);
        AddControl(mShieldCount);
        AddControl(mSkyFlyBtn);
        AddControl(mAccBtn);
        AddControl(mMagnetBtn);
        AddControl(mShieldBtn);
        AddControl(mCancelBtn);
    }

    public override void OnShow()
    {
        // Registered on every show and dropped on hide, so a hidden shop is not told of changes.
        PlayerInfoManager.Instance().RegisterNotify(this);
        // Fills the counts now; this relies on the prop type values running without a gap from
        // SkyFly to Shield.
        for (int propId = (int)PropType.EPT_SkyFly; propId <= (int)PropType.EPT_Shield; propId++)
            OnChangeProperty(propId, PlayerInfoManager.Instance().GetPropCount(propId));
    }

    public override void OnHide()
    {
        PlayerInfoManager.Instance().UnRegisterNotify(this);
    }

    public void OnChangeProperty(int propType, int count)
    {
        // Any other prop type is ignored.
        switch ((PropType)propType)
        {
            case PropType.EPT_SkyFly:
                mSkyFlyCount.SetText(count.ToString());
                break;
            case PropType.EPT_Acc:
                mAccCount.SetText(count.ToString());
                break;
            case PropType.EPT_Magnet:
                mMagnetCount.SetText(count.ToString());
                break;
            case PropType.EPT_Shield:
                mShieldCount.SetText(count.ToString());
                break;
        }
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type != 0) return;

        // Buttons map one to one to prop types; the count labels change only through
        // OnChangeProperty.
        if (button == mSkyFlyBtn)
            PlayerInfoManager.Instance().PopBuyProp((int)PropType.EPT_SkyFly);
        else if (button == mAccBtn)
            PlayerInfoManager.Instance().PopBuyProp((int)PropType.EPT_Acc);
        else if (button == mMagnetBtn)
            PlayerInfoManager.Instance().PopBuyProp((int)PropType.EPT_Magnet);
        else if (button == mShieldBtn)
            PlayerInfoManager.Instance().PopBuyProp((int)PropType.EPT_Shield);
        else if (button == mCancelBtn)
            Hide();
    }
}
