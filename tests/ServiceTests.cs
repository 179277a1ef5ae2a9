using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GalberioLibs;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    /// <summary>
    /// Both streams are put back in finally, so an action that throws does not leave the console
    /// redirected.
    /// </summary>
    static string Log(Action act)
    {
        TextWriter o = Console.Out, e = Console.Error;
        var w = new StringWriter();
        Console.SetOut(w);
        Console.SetError(w);
        try { act(); }
        finally { Console.SetOut(o); Console.SetError(e); }
        return w.ToString();
    }

    // With the banner unit id per platform.
    [Fact]
    public void AdsMediateVideosSkipInterstitialWithNoADsAndNoADsHidesBanners()
    {
        Boot();
        AdsRandomBanner.Instance.commonBanner.adMob.iosUnitID = "ios-unit";
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("banner ios-unit (Top) shown", Run("call MyAdMobBanner.Init false"));
        Application.platform = RuntimePlatform.Android;
        Assert.Contains("banner ca-app-pub-test/CommonBanner (Top) shown", Run("call MyAdMobBanner.Init false"));

        // Shows the normal, pause and quit banners, so the no-ads purchase below has three banners
        // to hide.
        Run("call AdsRandomBanner.ShowBanner", "call AdsRandomBanner.ShowPauseBanner", "call AdsRandomBanner.ShowQuitBanner");
        IAP iap = GameManager.Instance.iapManager;
        // A gold purchase prints nothing. Completing noads hides all three banners.
        Assert.Equal("", Log(() => iap.completeIAPCallback("com.example.gold1000")));
        Assert.Equal(3, Regex.Matches(Log(() => iap.completeIAPCallback("noads")), "hidden").Count);

        AdsManager ads = AdsManager.Instance;
        var shown = new List<bool>();
        GoogleMobileAds.Api.RewardBasedVideoAd.WatchToEnd = false;
        ads.ShowVideoWithIndex(0, shown.Add);
        GoogleMobileAds.Api.RewardBasedVideoAd.WatchToEnd = true;
        ads.ShowVideoWithIndex(0, shown.Add);
        Assert.Equal(new[] { false, true }, shown);
        shown.Clear();
        string log = Log(() =>
        {
            for (int i = 0; i < 5; i++)
            {
                if (i == 3)
                    ads.Videos[0] = ads.gameObject.AddComponent<AdsInfo>(); // the mediated network has no fill
                // Five videos are asked for, one per frame. After the fourth try the video at
                // index 0 is replaced by an AdsInfo that has nothing to show.
                ads.ShowVideo(shown.Add);
                StandIn.RunFrames(1);
            }
            GameManager.Instance.ShowInterstitialAD(shown.Add);
            GameManager.Instance.SetNoADs();
            GameManager.Instance.ShowInterstitialAD(shown.Add);
            StandIn.RunFrames(1);
        });
        Assert.Equal(3, Regex.Matches(log, "AD Mob Video -> Success").Count);
        // The tries start at index 3 and then alternate between 0 and 1. AdMob serves three of the
        // five.
        Assert.Equal("3,0,1,0,1", string.Join(",", Regex.Matches(log, @"Video AD Show -> Try index : (\d)").Select(m => m.Groups[1].Value)));
        // Seven results in all: five videos, then one interstitial before SetNoADs and one after
        // it. Only the last result is false.
        Assert.Equal(new[] { true, true, true, true, true, true, false }, shown);
        // With no-ads on, showing a banner prints nothing.
        Assert.Equal("", Run("call AdsRandomBanner.ShowBanner"));
    }

    [Fact]
    public void OfferwallPointsAreExchangedAndTheModalButtonAddsThem()
    {
        // Points left on the offerwall before Boot are exchanged at start-up. The balance drops to
        // 0, and a modal offers the 300 gold.
        TnkAd.Plugin.Balance = 300;
        Boot();
        Assert.Equal(0, TnkAd.Plugin.Balance);
        Assert.Contains("ModalQuestion \"You got 300 gold!\"", Run("show"));
        // Opening the offerwall adds nothing. The gold arrives only through ModalButton1.
        Assert.Contains("TnkAd offerwall", Run("click FreeGoldButton"));
        Assert.Equal(0, GameManager.Instance.GetCoin());
        // The screen is printed after 4 s. By then the modal is gone and the coin text reads 300.
        string screen = Run("click ModalButton1", "wait 4", "show");
        Assert.Equal(300, GameManager.Instance.GetCoin());
        Assert.Contains("CoinText \"300\"", screen);
        Assert.DoesNotContain("ModalWindow", screen);
    }

    [Fact]
    public void PurchasesRestoreAtBootConsumeOnceAndFailUnpaid()
    {
        // Four purchases are owned before Boot. The one with the other payload string is not
        // restored, so only the 5000 gold pack adds coins.
        GoogleIAB.AddPurchase("com.example.cuterun3d.dog", "@AONEGCHOCOAPP");
        GoogleIAB.AddPurchase("noads", "@AONEGCHOCOAPP");
        GoogleIAB.AddPurchase("com.example.gold5000", "@AONEGCHOCOAPP");
        GoogleIAB.AddPurchase("com.example.gold1000", "@SOMEONEELSE");
        int restoredADs = 0;
        // Counts calls of RestoreADsCallback: one at Boot for noads, then one for each restore.
        GameManager.RestoreADsCallback = () => restoredADs++;
        Boot();
        GameManager gm = GameManager.Instance;
        Assert.NotNull(gm.iapManager.GetComponent<CustomGoogleIAB>().findIAPInfoWithID("noads"));
        Assert.Equal(1, PlayerPrefs.GetInt("Animal Dog"));
        Assert.True(gm.IsNoADs);
        Assert.Equal(1, restoredADs);
        Assert.Contains("CoinText \"5000\"", Run("show"));
        Assert.Equal("", Run("call AdsRandomBanner.ShowBanner"));

        // Restoring again calls the no-ads callback but does not add the gold pack a second time.
        // Buying that pack again lets the next restore add another 5000.
        Run("click RestoreButton");
        Assert.Equal(2, restoredADs);
        Assert.Equal(5000, gm.GetCoin());
        GoogleIAB.AddPurchase("com.example.gold5000", "@AONEGCHOCOAPP");
        Run("click RestoreButton");
        Assert.Equal(10000, gm.GetCoin());
        var failed = new List<string>();
        gm.iapManager.failedIAPCallback += failed.Add;
        // This purchase fails. The failure callback receives an empty string, and the coins stay
        // at 10000.
        gm.iapManager.GetComponent<CustomGoogleIAB>().PurchaseItem("com.example.gold1000");
        Assert.Equal(new[] { "" }, failed);
        Assert.Equal(10000, gm.GetCoin());

        Program.ResetWorld();
        Application.platform = RuntimePlatform.IPhonePlayer;
        Boot();
        GameManager.Instance.iapManager.failedIAPCallback += failed.Add;
        // On iPhone the Apple purchase of NOADS fails with its product id, and ads stay on.
        GameManager.Instance.iapManager.GetComponent<CustomAppleIAP>().PurchaseItem("NOADS");
        Assert.Equal(new[] { "", "NOADS" }, failed);
        Assert.False(GameManager.Instance.IsNoADs);
    }

    [Fact]
    public void PlayGamesSignsInShowsBoardsRestoresUnlockedStageAndLogsOut()
    {
        Boot();
        // The user is signed in after Boot, so Social is not using the stub's Local platform,
        // which never signs in.
        Assert.True(Social.localUser.authenticated);
        GameManager.Instance.SetStageData(0, 20, 3);
        GameManager.Instance.SetStageData(1, 10, 1);
        // The board and achievement screens print the score and achievement states reported for
        // these two stage results.
        string ui = Run("click LeaderboardButton", "click AchievementButton");
        Assert.Contains("CgkI_LHy5dwEEAIQDw: 150", ui);
        Assert.Contains("CgkI_LHy5dwEEAIQAQ: unlocked", ui);
        Assert.Contains("CgkI_LHy5dwEEAIQAg: 50%", ui);

        // The Play Games folder that GameTest set survives ResetWorld. The new session therefore
        // gets stage 1 back at level 20, and stage 2 shows unlocked.
        Program.ResetWorld();
        Boot();
        Assert.Equal(20, PlayerPrefs.GetInt("Stage Stage1 Level"));
        Assert.Contains("PlayButton [btn_unlock] button", Run("click Stage2Button", "show"));
        // After logout the user is signed out. Opening the leaderboards signs the user in again.
        Run("call GameManager.GooglePlayLogout");
        Assert.False(Social.localUser.authenticated);
        Assert.Contains("Play Games leaderboards", Run("click LeaderboardButton"));
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void CloudSaveStoresProgressWithCoverAndLoadPutsItBack()
    {
        // Seeded progress that the save must carry and the load must bring back.
        PlayerPrefs.SetInt("My Golds", 700);
        PlayerPrefs.SetInt("Stage Stage1 Level", 20);
        PlayerPrefs.SetString("Stage Stage1 Status", "3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,2");
        PlayerPrefs.SetInt("Stage Stage1 Reward", 2);
        PlayerPrefs.SetInt("Stage Stage2 Level", 4);
        PlayerPrefs.SetInt("Animal Rabbit", 1);
        PlayerPrefs.SetInt("Current Animal", 2);
        PlayerPrefs.SetInt("Current Stage", 1);
        Boot();
        Assert.Contains("ModalQuestion \"Save your progress to the cloud?\"", Run("click SaveButton", "show"));
        // ModalButton2 confirms the save. It writes one .sav file plus a cover image of the same
        // name with a .png extension.
        Run("click ModalButton2");
        string cloud = Environment.GetEnvironmentVariable("PLAY_GAMES_DATA");
        string save = Directory.GetFiles(cloud, "*.sav").Single();
        Assert.Contains("\"currentCoin\":700", File.ReadAllText(save));
        // A PNG file's signature has the letters PNG at bytes 1–3.
        Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(Path.ChangeExtension(save, "png")), 1, 3));

        GameManager gm = GameManager.Instance;
        // Progress is wiped and the coins spent, so every value checked after loading has to come
        // from the cloud save.
        Run("call GameManager.ResetStage", "call GameManager.ResetAnimal");
        gm.SpendCoin(700);
        TitleManager title = UnityEngine.Object.FindObjectOfType<TitleManager>();
        string screen = Run("click LoadButton", "wait 1", "show");
        // The == comparison treats the destroyed title manager as null. Together with the Title
        // level being loaded, this shows that loading reloaded the scene.
        Assert.True(title == null);
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.Contains("CoinText \"700\"", screen);
        Assert.Equal(700, gm.GetCoin());
        Assert.Equal(2, gm.GetAnimalIndex());
        Assert.Equal(700, PlayerPrefs.GetInt("My Golds"));
        Assert.Equal(2, PlayerPrefs.GetInt("Current Animal"));
        Assert.Equal(1, PlayerPrefs.GetInt("Current Stage"));
        Assert.Equal(1, PlayerPrefs.GetInt("Animal Rabbit"));
        Assert.Equal(20, PlayerPrefs.GetInt("Stage Stage1 Level"));
        Assert.Equal("3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,2", PlayerPrefs.GetString("Stage Stage1 Status"));
        Assert.Equal(2, PlayerPrefs.GetInt("Stage Stage1 Reward"));
        Assert.Equal(4, PlayerPrefs.GetInt("Stage Stage2 Level"));
    }
}
