using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    // Old "My Coins" moves to "My Golds" and shows on the title; stages, animals, language loaded; billing asked the inventory.
    [Fact]
    public void BootLoadsSavedDataInitsBillingAndShowsStoredCoinsOnTitle()
    {
        PlayerPrefs.SetString("My Coins", "1234");
        PlayerPrefs.SetInt("Stage Stage1 Level", 20);
        PlayerPrefs.SetInt("Stage Stage2 Level", 1);
        PlayerPrefs.SetString("Stage Stage2 Status", "3");
        PlayerPrefs.SetInt("Current Stage", 1);
        PlayerPrefs.SetInt("Animal Dog", 1);
        PlayerPrefs.SetInt("Current Animal", 1);
        PlayerPrefs.SetInt("SetLanguage", 1);
        Boot();

        GameManager gm = GameManager.Instance;
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.False(PlayerPrefs.HasKey("My Coins"));
        Assert.Equal(1234, PlayerPrefs.GetInt("My Golds"));
        Assert.Equal(2, gm.GetAnimalCount());
        Assert.Equal(1, gm.GetAnimalIndex());
        Assert.NotNull(gm.iapManager.GetComponent<CustomGoogleIAB>().findIAPInfoWithID("noads"));
        string shown = Run("click PlayButton", "show");
        Assert.Contains("CoinText \"1234\"", shown);
        Assert.Contains("TitleLogo mesh title_ko", shown);
        Assert.Contains("LevelTitleText \"STAGE 2\"", shown);
        Assert.Contains("Level1Text \"1 *3\"", shown);
        Assert.Contains("Level2Text \"2\"", shown);
        Assert.Contains("Level3Text \"LOCK\"", shown);
    }

    // The counter follows Spend/AddCoin, gacha opens at gachaPay, Android objects, the delayed ad; iOS with NoADs and a TV: no ad.
    [Fact]
    public void TitleCountsCoinsGatesGachaFollowsPlatformAndDelaysAd()
    {
        var log = new StringWriter();
        Console.SetError(log);
        PlayerPrefs.SetInt("My Golds", 150);
        Boot();
        Assert.Contains("GachaButton button anim btn_color", Run("show"));

        GameManager.Instance.SpendCoin(51);
        string shown = Run("wait 1", "show");
        Assert.Contains("CoinText \"99\"", shown);
        Assert.Contains("ShopCoinText \"99\"", shown);
        Assert.Contains("GachaButton button (disabled) anim idle", shown);
        Assert.DoesNotContain("Ads shown.", log.ToString());

        GameManager.Instance.AddCoin(1);
        shown = Run("wait 1", "show");
        Assert.Contains("CoinText \"100\"", shown);
        Assert.Contains("GachaButton button anim btn_color", shown);
        Assert.Contains("Ads shown.", log.ToString());
        foreach (string name in new[] { "PlayGamesIcon", "CopyImageAndroid", "CreditTextAndroid", "SaveButton", "MoreButton [more_android]" })
            Assert.Contains(name, shown);
        foreach (string name in new[] { "GameCenterIcon", "CopyImageIOS", "CreditTextIOS" })
            Assert.DoesNotContain(name, shown);

        Program.ResetWorld();
        log.GetStringBuilder().Clear();
        Application.platform = RuntimePlatform.IPhonePlayer;
        PlayerPrefs.SetString("NoADs", "SET");
        Boot();
        shown = Run("wait 2", "show");
        foreach (string name in new[] { "GameCenterIcon", "CopyImageIOS", "CreditTextIOS", "MoreButton [more_ios]" })
            Assert.Contains(name, shown);
        foreach (string name in new[] { "PlayGamesIcon", "CopyImageAndroid", "CreditTextAndroid", "SaveButton" })
            Assert.DoesNotContain(name, shown);

        Program.ResetWorld();
        SystemInfo.deviceType = DeviceType.Console;
        Boot();
        Run("wait 2");
        Assert.DoesNotContain("Ads shown.", log.ToString());
    }
}
