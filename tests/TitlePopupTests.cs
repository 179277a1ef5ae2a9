// Free gift, coupons, animals, gacha, back key, settings, localization export/import.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TitlePopupTests : GameTest
{
    static int Coins() { return PlayerPrefs.GetInt("My Golds"); }

    static bool QuitAd() { return TnkAd.Plugin.Instance.isInterstitialAdVisible(); }

    [Fact]
    public void FreeGiftCreditsCoinsSchedulesNotificationAndOffersHiddenStage()
    {
        Boot();
        CoinCollectUI collect = Object.FindObjectOfType<TitleManager>().freegoldUI;
        Assert.Contains("FreeGiftText \"READY\"", Run("show"));
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Contains("SendNotification(1, 21600, Free Coins, Free gift time!!", Run("click FreeGiftButton"));
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Assert.Contains("CoinTotalText \"150 G\"", Run("show"));
        Assert.Contains("CoinTotalText \"100 G\"", Run("click Coin5", "show"));
        Assert.Equal(50, Coins());
        Run("key Escape");
        Assert.Equal(150, Coins());
        Assert.Equal("0 G", collect.totalText.text);
        Assert.False(collect.gameObject.activeSelf);
        Assert.Equal("", Run("click FreeGiftButton"));
        Assert.False(collect.gameObject.activeSelf);
        string shown = Run("wait 0.1", "show");
        CultureInfo.CurrentCulture = culture;
        Assert.Contains("FreeGiftText \"05:59:", shown);
        Assert.Contains("TimeRefreshText \"STAGE 1\"", shown);
        shown = Run("click TimeChangeButton", "click QuestButton", "show");
        Assert.Equal(0, PlayerPrefs.GetInt("Hidden Stage", -1));
        Assert.Contains("QuestText \"Clear level " + (PlayerPrefs.GetInt("Hidden Level") + 1) + " of stage 1\"", shown);
        Assert.DoesNotContain("TimeRefreshPopup", shown);
        for (int i = 0; i < 50; i++)
        {
            GameManager.Instance.UpdateHiddenStage(0, false);
            Assert.InRange(PlayerPrefs.GetInt("Hidden Level"), 0, GameManager.Instance.stageData[0].levelCount - 1);
        }

        collect.ShowCollect();
        collect.coinItem[0].coinValue = 1000;
        Run("click Coin1");
        Assert.Equal(300, Coins());
        Assert.Equal("0 G", collect.totalText.text);
        Assert.False(collect.gameObject.activeSelf);
    }

    [Fact]
    public void CouponGivesItsRewardOnceAndRejectsUnknownSerials()
    {
        Boot();
        string shown = Run("type CouponInput GOLD1000", "show");
        Assert.Contains("CouponResultText \"Coupon accepted!\"", shown);
        Assert.Contains("CouponItem1Icon [icon_gold]\n      CouponItem1Count \"x1000\"", shown.Replace("\r", ""));
        Assert.DoesNotContain("CouponItem2", shown);
        Assert.Contains("CouponInput input \"\"", Run("click CouponOkButton", "show"));
        Assert.Equal(1000, Coins());
        shown = Run("type CouponInput GOLD1000", "show");
        Assert.Contains("CouponResultText \"This coupon was already used.\"", shown);
        Assert.DoesNotContain("CouponItem1", shown);
        shown = Run("click CouponOkButton", "type CouponInput RABBIT", "show");
        Assert.Contains("CouponItem1Icon [icon_rabbit]\n      CouponItem1Count \"\"", shown.Replace("\r", ""));
        Run("click CouponOkButton");
        Assert.Equal(1000, Coins());
        Assert.Equal(1, PlayerPrefs.GetInt("Animal Rabbit"));
        Assert.Equal("GOLD1000,RABBIT,", PlayerPrefs.GetString("UsedCoupon"));
        shown = Run("type CouponInput gold1000", "show");
        Assert.Contains("CouponResultText \"Invalid coupon code.\"", shown);
        Assert.DoesNotContain("CouponItem1", shown);
        Assert.DoesNotContain("CouponResultPopup", Run("click CouponOkButton", "type CouponInput", "click CouponSubmitButton", "show"));
        Assert.Equal(1000, Coins());
    }

    [Fact]
    public void ChangeAnimalOnlyToOwnedAnimalsUnlessTesting()
    {
        PlayerPrefs.SetInt("Animal Rabbit", 1);
        Boot();
        int changed = -1;
        GameManager.ChangeAnimalCallback += a => changed = a;
        Run("click DogsButton", "click Animal2Button");
        Assert.Equal(-1, changed);
        Assert.Equal(0, GameManager.Instance.GetAnimalIndex());
        Run("click Animal3Button");
        Assert.Equal(2, changed);
        Assert.Equal(2, PlayerPrefs.GetInt("Current Animal"));
        GameManager.Instance.isTest = true;
        Run("click Animal2Button");
        Assert.Equal(1, changed);
        Assert.Equal(1, PlayerPrefs.GetInt("Current Animal"));
    }

    [Fact]
    public void GachaSpendsPayForAnAnimalAndKeepsThePopupDuringTheDraw()
    {
        PlayerPrefs.SetInt("My Golds", 250);
        Boot();
        string shown = Run("click GachaButton", "click GachaDrawButton", "wait 1.1", "click GachaDrawButton", "click GachaCloseButton", "key Escape", "show");
        Assert.Equal(50, Coins());
        Assert.Contains("GachaIcon [icon_rabbit]", shown);
        Assert.Contains("GachaNameText \"Rabbit\"", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("Animal Rabbit"));
        Run("wait 1.1", "click GachaDrawButton");
        Assert.Equal(50, Coins());
        Assert.DoesNotContain("GachaPopup", Run("click GachaCloseButton", "show"));
    }

    [Fact]
    public void BackKeyClosesPopupsIsIgnoredUnderPanelsThenShowsQuitAd()
    {
        Boot();
        TitleManager tm = Object.FindObjectOfType<TitleManager>();
        Run("click SettingButton", "click LanguageButton", "key Escape");
        Assert.Equal("pop_credit_close", tm.LocalizePopup.currentState);
        Assert.Equal("pop_setting_open", tm.SettingPopup.currentState);
        Run("click CreditButton", "key Escape");
        Assert.Equal("pop_credit_close", tm.CreditPopup.currentState);
        Run("key Escape");
        Assert.Equal("pop_setting_close", tm.SettingPopup.currentState);
        Run("click DogsButton", "key Escape");
        Assert.False(tm.DogsPopup.activeSelf);

        GameManager.Instance.ShowProgress();
        Run("key Escape");
        GameManager.Instance.HideProgress();
        Run("click SaveButton", "key Escape", "click ModalButton1");
        Run("click PlayButton", "key Escape", "wait 0.2");
        Assert.False(tm.levelUI.gameObject.activeSelf);
        Run("click QuestButton", "key Escape", "click EveryplayButton", "key Escape", "wait 0.2");
        Assert.False(QuitAd());
        Assert.DoesNotContain("QuitPanel", Run("show"));

        Run("key Escape", "wait 0.2");
        Assert.True(QuitAd());
        Assert.DoesNotContain("QuitPanel", Run("show"));
        Run("key Escape");
        Assert.False(QuitAd());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BackKeyShowsQuitPromptWithoutQuitAdOrOnTv(bool tv)
    {
        if (tv)
            SystemInfo.deviceType = DeviceType.Console;
        else
            Application.internetReachability = NetworkReachability.NotReachable;
        Boot();
        string shown = Run("key Escape", "wait 0.2", "show");
        Assert.False(QuitAd());
        Assert.Contains("QuitPanel", shown);
        Assert.DoesNotContain("QuitPanel", Run("key Escape", "wait 0.1", "show"));
        shown = Run("key Escape", "wait 0.2", "show");
        Assert.Equal(!tv, QuitAd());
        Assert.Equal(tv, shown.Contains("QuitPanel"));
    }

    [Fact]
    public void SettingsSwitchLanguageToggleShadowAndPushOff()
    {
        Boot();
        bool? shadow = null;
        GameManager.ShadowCallback += s => shadow = s;
        TitleObject logo = Object.FindObjectOfType<TitleObject>();
        string shown = Run("click SettingButton", "click LanguageButton", "click KoreanButton", "click QuestButton", "show");
        Assert.Contains("LanguageButton [lang_ko]", shown);
        Assert.Contains("TitleLogo mesh title_ko", shown);
        Assert.Contains("QuestText \"퀘스트 없음\"", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("SetLanguage"));
        logo.localizeMesh = logo.localizeMesh.Where(m => m.languageCode != "ko").ToArray();
        Assert.Contains("TitleLogo mesh title_en", Run("click KoreanButton", "show"));

        Assert.Contains("ShadowButton [shadow_off]", Run("click ShadowButton", "show"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShadowEffect"));
        Assert.False(shadow);
        Assert.Contains("ShadowButton [shadow_on]", Run("click ShadowButton", "show"));
        Assert.Equal(0, PlayerPrefs.GetInt("ShadowEffect", 1));
        Assert.True(shadow);

        Assert.Contains("CancelNotification(1)", Run("click PushToggle"));
        Assert.Equal(1, PlayerPrefs.GetInt("PushAlert"));
        Assert.DoesNotContain("SendNotification", Run("click FreeGiftButton"));
        Assert.Contains("CoinTotalText", Run("show"));
    }

    [Fact]
    public void ShadowDefaultsOffOnLowDevices()
    {
        SystemInfo.deviceModel = "SHW-M250S";
        bool? shadow = null;
        GameManager.ShadowCallback += s => shadow = s;
        Boot();
        Assert.Contains("ShadowButton [shadow_off]", Run("show"));
        Assert.False(shadow);
        Assert.False(PlayerPrefs.HasKey("ShadowEffect"));
    }

    [Fact]
    public void LocalizationExportThenImportGivesBackLanguagesAndCodes()
    {
        Boot();
        Localization loc = Localization.Instance;
        Func<string> dump = () => string.Join("|", loc.localizeCode) + string.Concat(loc.localizeList.Select(l =>
            "#" + l.languageName + "/" + l.languageCode + ":" + string.Join("|", l.localizeContent.Select(c => c.code + "=" + c.content))));
        string before = dump(), cwd = Directory.GetCurrentDirectory(), dir = Path.Combine(Path.GetTempPath(), "loc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            Directory.SetCurrentDirectory(dir);
            loc.ExportData();
            string file = Directory.GetFiles("Assets/Resources/Language/", "*.txt").Single();
            loc.localizeCode = null;
            loc.localizeList = null;
            loc.ImportData(new TextAsset(File.ReadAllText(file)));
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(dir, true);
        }
        Assert.Equal(before, dump());
        Assert.Contains("QuestText \"퀘스트 없음\"", Run("click SettingButton", "click LanguageButton", "click KoreanButton", "click QuestButton", "show"));
    }
}
