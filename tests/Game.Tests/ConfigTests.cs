using UnityEngine;
using Xunit;

/// <summary>
/// The game's tables (config/... through Csv and ConfigXml) and its saved values (PlayerSettingsManager).
/// </summary>
public class ConfigTests : GameTest
{
    [Fact]
    public void MessageIdGivesItsTextAndUnknownIdGivesEmpty()
    {
        GameMessageManager messages = GameMessageManager.Instance();

        Assert.Equal("OK", messages.GetString(1020));
        // A quoted field keeps its comma and the spaces around the text.
        Assert.Equal("Not enough gold, exchange gems for 500 gold?",
            StringEx.ComposeString(messages.GetString(1145), new int[] { 500 }));
        // A leading space in the field is kept as read, not trimmed.
        Assert.Equal(" gold", messages.GetString(1184));
        // An id with no row answers the empty string, not null.
        Assert.Equal(string.Empty, messages.GetString(424242));
    }

    [Fact]
    public void ImageKeyWithSpacesFindsItsEntryAndTextureByType()
    {
        GameImageManager images = GameImageManager.Instance();
        images.Initialize();

        Assert.Equal(6, images.GetTotalCount());
        Image image = images.GetGameImage("Gold Coin");
        Assert.NotNull(image);
        Assert.Equal("GameImage/Other/GoldCoin", image.GetPath());
        Assert.Equal(2, image.GetImageType());

        // The art is absent: a blank texture, never null.
        Assert.True(images.GetImageTextureByType("Gold Coin", EGameImageType.OtherImage));
        Assert.True(images.GetImageTextureByType("Smi le", EGameImageType.ChatImage));
        // EGameImageType.None matches no entry, so even a known key answers null.
        Assert.Null(images.GetImageTextureByType("Gold Coin", EGameImageType.None));
        // An unknown key answers null, unlike a known key whose art is absent.
        Assert.Null(images.GetImageTextureByType("No Such Image", EGameImageType.OtherImage));
    }

    [Fact]
    public void VersionAndPlatformIdAreReadFromTheVersionFile()
    {
        VersionManager version = VersionManager.Instance();

        Assert.Equal(new byte[] { 1, 0, 3, 0 }, version.GetVersion());
        // The string joins the four version bytes as digits: {1, 0, 3, 0} gives "1030".
        Assert.Equal("1030", version.GetVersionString());
        Assert.Equal(1001u, version.GetPlatformId());
    }

    [Fact]
    public void ValueSavedInOneRunIsReadInTheNext()
    {
        // First run: nothing saved yet, so the callers' defaults apply.
        Assert.Equal(0u, ChestManager.Instance().GetOpenChestTimes());
        Assert.True(PlayerInfoManager.Instance().GetIsFirstInGame());

        ChestManager.Instance().UpdateOpenChestTime();
        // Adding props saves every setting, the chest count among them.
        PlayerInfoManager.Instance().PropAddition((int)EPropertyType.PropAttack, 7);

        // ResetGame drops the singletons but keeps DataDir, so the values below can only come from
        // the save.
        ResetGame();

        Assert.Equal(1u, ChestManager.Instance().GetOpenChestTimes());
        Assert.Equal(7, PlayerInfoManager.Instance().GetPropCount((int)EPropertyType.PropAttack));
        // Keys never saved in the dictionary keep the caller's default.
        Assert.Equal(0, PlayerInfoManager.Instance().GetPropCount((int)EPropertyType.PropShield));
    }

    [Fact]
    public void LoadersReadEveryEntryOfTheirXmlFiles()
    {
        // Elements found one after another under the root (FindNode / IntoNode).
        FragmentManager.Instance().Initialize();
        Assert.True(FragmentManager.Instance().IsFragmentCar(12007));
        Assert.True(FragmentManager.Instance().IsFragmentCar(12008));
        Assert.Equal(200u, FragmentManager.Instance().GetCarFragmentCnt(12008));

        // Children of the root, then of the chosen code unit (FindChildNode / IntoNode).
        PurchaseManager purchase = PurchaseManager.Instance();
        Assert.NotNull(purchase.GetIAPUnit("gem_meal_ingame"));
        IAPCodeUnit last = purchase.GetIAPUnit("double_reward");
        Assert.NotNull(last);
        // mAction is read from a child of this unit, so the walk reached the unit named here.
        Assert.Equal(30002, last.mAction);
    }
}
