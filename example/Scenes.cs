// The scenes as their scene files would hold them, built in code: Boot, Title, Game and Infinite. Fields are set
// before the builder returns (Awake comes after); objects the scripts show later start inactive. Art is named placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each public builder creates one scene's objects. Objects made with a null parent become roots of
/// that scene, and the rest hang under them by reference to their parent objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Localization keys. English and Korean are parallel to this array: Lang pairs Codes[i] with
    /// texts[i], so each list needs at least as many entries in the same order. Each list now has
    /// 17.
    /// </summary>
    public static readonly string[] Codes = {
        "notify_title", "notify_content", "save_question", "quit_question", "offerwall_reward", "modal_ok", "modal_cancel",
        "modal_save", "modal_quit", "coupon_success", "coupon_failed", "coupon_invalid", "animal_cat", "animal_dog",
        "animal_rabbit", "quest_format", "quest_none" };
    /// <summary>
    /// Entries with placeholders are format strings. For "quest_format", {0} is the stage and {1}
    /// the level, and each translation must keep those numbers.
    /// </summary>
    static readonly string[] English = {
        "Free Coins", "Free gift time!!", "Save your progress to the cloud?", "Quit the game?", "You got {0} gold!", "OK", "Cancel",
        "Save", "Quit", "Coupon accepted!", "This coupon was already used.", "Invalid coupon code.", "Cat", "Dog",
        "Rabbit", "Clear level {1} of stage {0}", "No quest" };
    static readonly string[] Korean = {
        "무료 코인", "무료 선물 시간!!", "진행 상황을 클라우드에 저장할까요?", "게임을 종료할까요?", "{0} 골드를 받았습니다!", "확인", "취소",
        "저장", "종료", "쿠폰이 적용되었습니다!", "이미 사용한 쿠폰입니다.", "잘못된 쿠폰 번호입니다.", "고양이", "강아지",
        "토끼", "스테이지 {0}의 레벨 {1} 클리어", "퀘스트 없음" };

    /// <summary>
    /// SetParent with false keeps the child's local transform values as they are. Deactivation only
    /// clears this object's own flag, so its children stay flagged active but are inactive in the
    /// hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        if (!active)
            go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Makes an object holding one component of type T and returns that component.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Make(name, parent, active, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// A sprite that carries only a name, which Show prints in square brackets.
    /// </summary>
    static Sprite Spr(string name) { return new Sprite { name = name }; }

    static Text Txt(string name, GameObject parent, string text)
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, string sprite, bool active = true)
    {
        var i = Add<Image>(name, parent, active);
        i.sprite = sprite != null ? Spr(sprite) : null;
        return i;
    }

    /// <summary>
    /// Every button gets an Image as its target graphic, so Show lists its sprite. A null onClick
    /// adds no listener, for callers that wire their own after adding components.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        var b = Make(name, parent, active, typeof(Image), typeof(Button)).GetComponent<Button>();
        b.targetGraphic = b.GetComponent<Image>();
        if (onClick != null)
            b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// The starting value is set before the listener is added, so the listener does not hear it.
    /// </summary>
    static Toggle Tog(string name, GameObject parent, bool on, UnityAction<bool> changed)
    {
        var t = Add<Toggle>(name, parent);
        t.isOn = on;
        t.onValueChanged.AddListener(changed);
        return t;
    }

    /// <summary>
    /// Popups start active, unlike the panels made with active set to false.
    /// </summary>
    static Animator Popup(string name, GameObject parent) { return Add<Animator>(name, parent); }

    /// <summary>
    /// The Apple id is the id upper-cased and the Google id is the id as is: Sku("noads") gives
    /// "NOADS" and "noads".
    /// </summary>
    static SKU Sku(string id) { return new SKU { apple = id.ToUpper(), google = id }; }

    /// <summary>
    /// The question and button titles are localization codes from Codes, not display text. A null
    /// button title is stored as null.
    /// </summary>
    static ModalPanelDetails Detail(string question, string button1, string button2)
    {
        var d = new ModalPanelDetails { question = question };
        d.button1Details.buttonTitle = button1;
        d.button2Details.buttonTitle = button2;
        return d;
    }

    /// <summary>
    /// Builds one language from a parallel text list. The font name is "Font_" plus the code, e.g.
    /// "Font_ko".
    /// </summary>
    static LocalizeInfo Lang(string name, string code, string[] texts)
    {
        var info = new LocalizeInfo { languageName = name, languageCode = code, font = new Font { name = "Font_" + code }, localizeContent = new List<LocalizeContent>() };
        for (int i = 0; i < Codes.Length; i++)
            info.localizeContent.Add(new LocalizeContent { code = Codes[i], content = texts[i] });
        return info;
    }

    /// <summary>
    /// Both platforms get the same key.
    /// </summary>
    static T Ad<T>(string name, GameObject parent, string key) where T : AdsInfo
    {
        var ad = Add<T>(name, parent);
        ad.androidKey = ad.iosKey = key;
        return ad;
    }

    /// <summary>
    /// Each banner's unit id ends with its object name, so the three banners differ. The component
    /// sits on its own child object, and the returned wrapper points at it.
    /// </summary>
    static MyBannerADs Banner(string name, GameObject parent)
    {
        var b = Add<MyAdMobBanner>(name, parent);
        b.androidUnitID = b.iosUnitID = "ca-app-pub-test/" + name;
        return new MyBannerADs { adMob = b };
    }

    /// <summary>
    /// Each coupon built here grants exactly one reward item.
    /// </summary>
    static CouponInfo Coupon(string serial, ItemType item, int value)
    {
        return new CouponInfo { serial = serial, items = new List<CouponItemInfo> { new CouponItemInfo { rewardItem = item, rewardValue = value } } };
    }

    /// <summary>
    /// Returns a new array on each call, so the two CameraSide components hold separate arrays. It
    /// has three colours, as many as Boot's stages.
    /// </summary>
    static Color[] StageColors() { return new[] { new Color(0.4f, 0.7f, 1f), new Color(0.5f, 0.9f, 0.4f), new Color(1f, 0.6f, 0.3f) }; }

    /// <summary>
    /// GameManager is a root object, with Localization, IAP, its UI, the modal panel and MoveScene
    /// as its children. AdsManager, AdsRandomBanner and the analytics object are separate roots.
    /// </summary>
    public static void Boot()
    {
        var gm = Add<GameManager>("GameManager", null);
        gm.stageData = new List<StageData>();
        // Three stages of 20 levels each. The Title level popup builds exactly 20 level buttons to
        // match.
        for (int i = 1; i <= 3; i++)
            gm.stageData.Add(new StageData { name = "Stage" + i, levelCount = 20 });
        // Animals are addressed by list index: the DogsPopup buttons call ChangeAnimal with 0 to 2
        // in this order. Only the second animal has a purchase SKU.
        gm.animalData = new List<AnimalData> {
            new AnimalData { name = "Cat", nameCode = "animal_cat", icon = Spr("icon_cat") },
            new AnimalData { name = "Dog", nameCode = "animal_dog", icon = Spr("icon_dog"), iapSKU = Sku("com.example.cuterun3d.dog") },
            new AnimalData { name = "Rabbit", nameCode = "animal_rabbit", icon = Spr("icon_rabbit") } };
        gm.goldData = new List<BuyGoldData> {
            new BuyGoldData { iapSKU = Sku("com.example.gold1000"), value = 1000 },
            new BuyGoldData { iapSKU = Sku("com.example.gold5000"), value = 5000 } };
        gm.NoADsSKU = Sku("noads");
        gm.iconGold = Spr("icon_gold");
        // These are localization codes, resolved through the Codes table.
        gm.notifyTitle = "notify_title";
        gm.notifyContent = "notify_content";
        GameObject root = gm.gameObject;

        var loc = Add<Localization>("Localization", root);
        loc.localizeCode = new List<string>(Codes);
        // The list order fixes the language indices: English is 0 and Korean is 1, which the
        // LocalizePopup buttons pass to SetLanguage.
        loc.localizeList = new List<LocalizeInfo> { Lang("English", "en", English), Lang("한국어", "ko", Korean) };
        loc.baseLanguageCode = "en";
        gm.iapManager = Add<CustomBaseIAP>("IAP", root);

        var ui = Add<GameManagerUI>("GameManagerUI", root);
        // The progress image and the test panel both start hidden. The panel's four buttons call
        // GameManager methods directly.
        ui.progress = Img("Progress", ui.gameObject, "progress", false).gameObject;
        ui.testPanel = Make("TestPanel", ui.gameObject, false);
        Btn("ResetStageButton", ui.testPanel, gm.ResetStage);
        Btn("ClearAllButton", ui.testPanel, gm.ClearALL);
        Btn("ResetAnimalButton", ui.testPanel, gm.ResetAnimal);
        Btn("HideTestButton", ui.testPanel, gm.HideTest);
        ui.logText = Txt("LogText", ui.testPanel, "");
        gm.specialUI = ui;

        var modal = Add<ModalPanel>("ModalPanel", root);
        // The window starts hidden and its two buttons get no listener here. Each button's label
        // is a Text on a child object.
        GameObject window = modal.modalPanelObject = Make("ModalWindow", modal.gameObject, false);
        modal.question = Txt("ModalQuestion", window, "");
        modal.button1 = Btn("ModalButton1", window, null);
        modal.button1Text = Txt("ModalButton1Text", modal.button1.gameObject, "");
        modal.button2 = Btn("ModalButton2", window, null);
        modal.button2Text = Txt("ModalButton2Text", modal.button2.gameObject, "");
        gm.sceneManager = Add<MoveScene>("MoveScene", root);

        var ads = Add<AdsManager>("AdsManager", null);
        var video = Ad<MyAdMobRewardedVideo>("AdMobVideo", ads.gameObject, "ca-app-pub-test/video");
        var unity = Ad<MyUnityADs>("UnityAds", ads.gameObject, "1234567");
        unity.zoneID = "rewardedVideo";
        // The order of the video list is kept as written.
        ads.Videos = new List<AdsInfo> { video, unity, Ad<MyVungleADs>("VungleAds", ads.gameObject, "vungle-app"), Ad<MyAppLovinADs>("AppLovinAds", ads.gameObject, "applovin-sdk") };
        ads.Interstitials = new List<AdsInfo> { Ad<MyAdMobInterstitial>("AdMobInterstitial", ads.gameObject, "ca-app-pub-test/interstitial"),
            Ad<MyInMobiInterstitialADs>("InMobiInterstitial", ads.gameObject, "inmobi-placement") };
        ads.offerwallDetail = Detail("offerwall_reward", "modal_ok", null);

        var banner = Add<AdsRandomBanner>("AdsRandomBanner", null);
        banner.commonBanner = Banner("CommonBanner", banner.gameObject);
        banner.pauseBanner = Banner("PauseBanner", banner.gameObject);
        banner.quitBanner = Banner("QuitBanner", banner.gameObject);

        // The analytics object is kept across scenes, as the SDK's own component keeps itself.
        UnityEngine.Object.DontDestroyOnLoad(Make("GoogleAnalytics", null, true, typeof(GoogleAnalyticsV4)));
    }

    /// <summary>
    /// Reads GameManager.Instance's stage and animal data while building, so it needs the objects
    /// from Boot to be alive when Title loads.
    /// </summary>
    public static void Title()
    {
        GameManager gm = GameManager.Instance;
        var tm = Add<TitleManager>("TitleManager", null);
        tm.SaveDetail = Detail("save_question", "modal_cancel", "modal_save");
        tm.QuitDetail = Detail("quit_question", "modal_cancel", "modal_quit");
        GameObject ui = Make("Canvas", null, true, typeof(RectTransform));

        // The main screen
        Text coinText = Txt("CoinText", ui, "0");
        Btn("BuyGoldButton", ui, tm.ShowBuyGold);
        // The play button is stored as both playButton and firstSelected. Its image is stored as
        // playButtonImage, and the btn_play sprite is both shown and kept as playButtonSprite.
        Button play = tm.playButton = Btn("PlayButton", ui, tm.PlayGame);
        tm.playButtonImage = play.image;
        play.image.sprite = tm.playButtonSprite = Spr("btn_play");
        tm.unlockButtonSprite = Spr("btn_unlock");
        tm.firstSelected = play;
        var custom = play.gameObject.AddComponent<CustomButtonUI>();
        custom.targetButton = play;
        custom.highlight = Img("PlayHighlight", play.gameObject, "play_highlight").gameObject;
        custom.graphics = new List<CustomGraphicInfo> { new CustomGraphicInfo { targetGraphic = Txt("PlayLabel", play.gameObject, "PLAY") } };
        Btn("InfiniteButton", ui, tm.PlayInfinite);
        for (int i = 1; i <= gm.stageData.Count; i++)
        {
            // Copying i into a local gives each lambda its own stage number, 1 to 3. Capturing i
            // itself would hand every button the value 4 that ends the loop.
            int stage = i;
            Btn("Stage" + i + "Button", ui, () => gm.ChangeStage(stage));
        }
        // FreeGiftButton is added after Btn, so Btn got no listener, and Click is attached on the
        // next line.
        var gift = Btn("FreeGiftButton", ui, null).gameObject.AddComponent<FreeGiftButton>();
        gift.GetComponent<Button>().onClick.AddListener(gift.Click);
        gift.text = Txt("FreeGiftText", gift.gameObject, "");
        gift.titleManager = tm;
        tm.freeButton = gift.GetComponent<Button>();
        // Both platform arrays are ordered iOS first, then Android.
        tm.copyImage = new[] { Img("CopyImageIOS", ui, "copy_ios").gameObject, Img("CopyImageAndroid", ui, "copy_android").gameObject };
        tm.platformObjects = new[] {
            new PlatformObject { target = Img("GameCenterIcon", ui, "gamecenter").gameObject, iOS = true },
            new PlatformObject { target = Img("PlayGamesIcon", ui, "playgames").gameObject, Android = true } };
        tm.selectObject = new[] { Img("SelectMarker", ui, "select").gameObject };
        var glow = Img("TitleGlow", ui, "glow").gameObject.AddComponent<ColorChanger>();
        glow.endColor = Color.yellow;
        glow.loopType = Tween.LoopType.Pingpong;
        // The menu toggle starts off, and each change calls ButtonOpen with the new value.
        Tog("MenuToggle", ui, false, tm.ButtonOpen);

        GameObject menu = Popup("MenuButtons", ui).gameObject;
        tm.animatorButtons = menu.GetComponent<Animator>();
        tm.saveButton = Btn("SaveButton", menu, tm.ShowSaveSelect);
        tm.loadButton = Btn("LoadButton", menu, tm.ShowLoadSelect);
        Btn("RateButton", menu, tm.Rate);
        // These three buttons are stored as their Images so their sprites can be swapped. Each
        // sprite array below is ordered iOS, then Android.
        tm.moreButton = Btn("MoreButton", menu, tm.CompanyAPPs).image;
        tm.boardButton = Btn("LeaderboardButton", menu, tm.ShowLeaderboard).image;
        tm.achieveButton = Btn("AchievementButton", menu, tm.ShowAchievement).image;
        tm.moreSprites = new[] { Spr("more_ios"), Spr("more_android") };
        tm.boardSprites = new[] { Spr("board_ios"), Spr("board_android") };
        tm.achieveSprites = new[] { Spr("achieve_ios"), Spr("achieve_android") };
        Btn("SettingButton", menu, tm.ShowSetting);
        Btn("DogsButton", menu, tm.ShowDogs);
        tm.gachaButton = Btn("GachaButton", menu, tm.ShowGacha);
        tm.gachaButton.gameObject.AddComponent<Animator>();
        Btn("FreeGoldButton", menu, tm.ShowFreeGold);
        // The lambda reads questListUI when clicked, because that field is only assigned further
        // down in this builder.
        Btn("QuestButton", menu, () => tm.questListUI.Open());
        Btn("EveryplayButton", menu, tm.ShowEveryplay);
        Btn("RestoreButton", menu, tm.RestoreAnimal);
        // The test button starts hidden.
        tm.TestButton = Btn("TestButton", menu, tm.ShowTest, false).gameObject;

        // Popups
        tm.DogsPopup = Make("DogsPopup", ui, false);
        for (int i = 0; i < gm.animalData.Count; i++)
        {
            // The local copy gives each button its own zero-based animal index. The button shows
            // that animal's icon.
            int animal = i;
            Btn("Animal" + (i + 1) + "Button", tm.DogsPopup, () => gm.ChangeAnimal(animal)).image.sprite = gm.animalData[i].icon;
        }
        Btn("DogsCloseButton", tm.DogsPopup, tm.HideDogs);

        // The gacha popup starts hidden. Its GameObject is stored both as TitleManager.GachaPopup
        // and as the UI's own popup.
        var gacha = tm.gachaUI = Add<GachaUI>("GachaPopup", ui, false);
        tm.GachaPopup = gacha.popup = gacha.gameObject;
        gacha.pay = tm.gachaPay;
        Btn("GachaDrawButton", gacha.gameObject, gacha.Gacha);
        gacha.icon = Img("GachaIcon", gacha.gameObject, null);
        gacha.nameText = Txt("GachaNameText", gacha.gameObject, "");
        Btn("GachaCloseButton", gacha.gameObject, tm.HideGacha);

        GameObject setting = (tm.SettingPopup = Popup("SettingPopup", ui)).gameObject;
        // The push toggle starts as the opposite of IsNoPush.
        Tog("PushToggle", setting, !gm.IsNoPush, gm.SetPushState);
        // The listener is attached by hand because ShadowButton is added after Btn, which got no
        // listener. The button's own Image is the one its sprites swap on.
        var shadow = Btn("ShadowButton", setting, null).gameObject.AddComponent<ShadowButton>();
        shadow.GetComponent<Button>().onClick.AddListener(shadow.Toggle);
        shadow.targetImage = shadow.GetComponent<Image>();
        shadow.OnSprite = Spr("shadow_on");
        shadow.OffSprite = Spr("shadow_off");
        shadow.lowDevice = new[] { "GT-I9100", "SHW-M250S" };
        tm.LanguageImage = Btn("LanguageButton", setting, tm.ShowLocalize).image;
        tm.localizeSprite = new[] { new LocalizeImage { languageCode = "en", sprite = Spr("lang_en") }, new LocalizeImage { languageCode = "ko", sprite = Spr("lang_ko") } };
        Btn("CreditButton", setting, tm.ShowCredit);
        // A coupon can be entered through the input field's onEndEdit or through the submit
        // button.
        var coupon = Add<CouponUI>("CouponPanel", setting);
        coupon.inputField = Add<InputField>("CouponInput", coupon.gameObject);
        coupon.inputField.onEndEdit.AddListener(coupon.InputCoupon);
        Btn("CouponSubmitButton", coupon.gameObject, coupon.Submit);
        coupon.coupons = new List<CouponInfo> { Coupon("GOLD1000", ItemType.Coin, 1000), Coupon("RABBIT", ItemType.Animal, 2) };
        Btn("SettingCloseButton", setting, tm.HideSetting);

        GameObject language = (tm.LocalizePopup = Popup("LocalizePopup", ui)).gameObject;
        // These indices follow the order of localizeList built in Boot.
        Btn("EnglishButton", language, () => Localization.Instance.SetLanguage(0));
        Btn("KoreanButton", language, () => Localization.Instance.SetLanguage(1));
        Btn("LocalizeCloseButton", language, tm.HideLocalize);

        GameObject credit = (tm.CreditPopup = Popup("CreditPopup", ui)).gameObject;
        tm.creditText = new[] { Txt("CreditTextIOS", credit, "Made for iPhone").gameObject, Txt("CreditTextAndroid", credit, "Made for Android").gameObject };
        Btn("CreditCloseButton", credit, tm.HideCredit);

        GameObject shop = (tm.BuyGoldPopup = Popup("BuyGoldPopup", ui)).gameObject;
        // Both the main screen's coin text and the shop's coin text are kept in textCoins.
        tm.textCoins = new[] { coinText, Txt("ShopCoinText", shop, "0") };
        Btn("BuyGoldCloseButton", shop, tm.HideBuyGold);

        var quest = tm.questListUI = Add<QuestListUI>("QuestPopup", ui, false);
        quest.questText = Txt("QuestText", quest.gameObject, "");
        Btn("QuestCloseButton", quest.gameObject, quest.Close);

        var level = tm.levelUI = Add<StageLevelSelectUI>("LevelPopup", ui, false);
        level.titleText = Txt("LevelTitleText", level.gameObject, "");
        level.levelButtons = new Button[20];
        level.levelTexts = new Text[20];
        for (int i = 0; i < 20; i++)
        {
            // The local copy gives each of the 20 level buttons its own index, 0 to 19.
            int index = i;
            level.levelButtons[i] = Btn("Level" + (i + 1) + "Button", level.gameObject, () => level.SelectLevel(index));
            level.levelTexts[i] = Txt("Level" + (i + 1) + "Text", level.levelButtons[i].gameObject, "");
        }
        Btn("LevelCloseButton", level.gameObject, level.Close);

        var refresh = tm.timeRefreshUI = Add<TimeRefreshUI>("TimeRefreshPopup", ui, false);
        refresh.stageText = Txt("TimeRefreshText", refresh.gameObject, "");
        // Both stage popups use the same "STAGE {0}" format.
        refresh.stageFormat = "STAGE {0}";
        Btn("TimeChangeButton", refresh.gameObject, refresh.Change);
        Btn("TimeKeepButton", refresh.gameObject, refresh.Keep);

        var open = tm.openStageUI = Add<OpenStageUI>("OpenStagePopup", ui, false);
        open.stageText = Txt("OpenStageText", open.gameObject, "");
        open.stageFormat = "STAGE {0}";
        open.openButton = Btn("OpenStageButton", open.gameObject, open.Open);
        Btn("OpenStageCloseButton", open.gameObject, open.Close);

        var rec = tm.everyplayUI = Add<EveryplayMenuUI>("EveryplayPopup", ui, false);
        rec.recordImage = Btn("RecordButton", rec.gameObject, rec.Record).image;
        rec.recordSprite = Spr("rec_start");
        rec.stopSprite = Spr("rec_stop");
        rec.faceCamButton = Btn("FaceCamButton", rec.gameObject, rec.FaceCam);
        rec.shareButton = Btn("ShareButton", rec.gameObject, rec.Share);
        Btn("EveryplayShowButton", rec.gameObject, rec.EveryplayShow);
        rec.autoRecordToggle = Tog("AutoRecordToggle", rec.gameObject, false, rec.AutoRecord);
        Btn("EveryplayCloseButton", rec.gameObject, rec.Close);
        // Here the recording HUD goes under the canvas; the Game scene puts it at the root.
        Hud(ui);

        var collect = tm.freegoldUI = Add<CoinCollectUI>("CoinCollectPopup", ui, false);
        GameObject coins = Make("Coins", collect.gameObject, true, typeof(RectTransform));
        ((RectTransform)coins.transform).sizeDelta = new Vector2(400f, 300f);
        collect.coins = (RectTransform)coins.transform;
        collect.coinItem = new CoinCollectButton[5];
        for (int i = 0; i < 5; i++)
        {
            // Five coin buttons start hidden and are worth 10, 20, 30, 40 and 50. Each click calls
            // GetCoin and then hides that coin, in the order the listeners were added.
            Button b = Btn("Coin" + (i + 1), coins, null, false);
            var coin = collect.coinItem[i] = b.gameObject.AddComponent<CoinCollectButton>();
            coin.coinValue = 10 * (i + 1);
            coin.collectUI = collect;
            b.onClick.AddListener(coin.GetCoin);
            b.onClick.AddListener(() => coin.gameObject.SetActive(false));
        }
        collect.totalText = Txt("CoinTotalText", collect.gameObject, "");
        collect.totalFormat = "{0} G";
        collect.isShowADs = true;
        Btn("CollectAllButton", collect.gameObject, collect.CollectALL);

        // The result popup is linked to the coupon panel built in the settings section. Its three
        // texts are localization codes.
        var result = coupon.resultUI = Add<CouponResultUI>("CouponResultPopup", ui, false);
        result.Description = Txt("CouponResultText", result.gameObject, "");
        result.successText = "coupon_success";
        result.failedText = "coupon_failed";
        result.invalidText = "coupon_invalid";
        result.valueFormat = "x{0}";
        // There are two item slots, each a group holding an icon and a count.
        result.itemUI = new CouponItemUI[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject item = Make("CouponItem" + (i + 1), result.gameObject);
            result.itemUI[i] = new CouponItemUI { group = item, icon = Img("CouponItem" + (i + 1) + "Icon", item, null), count = Txt("CouponItem" + (i + 1) + "Count", item, "") };
        }
        Btn("CouponOkButton", result.gameObject, result.Submit);

        // QuitUI itself is active, while its panel starts hidden.
        var quit = Add<QuitUI>("QuitUI", ui);
        quit.panel = Make("QuitPanel", quit.gameObject, false);
        Txt("QuitText", quit.panel, "Quit the game?");
        Btn("QuitButton", quit.panel, quit.Quit);
        Btn("QuitCancelButton", quit.panel, quit.Cancel);

        // The world: cameras, the title logo, the quest and the stage
        GameObject cam = Make("MainCamera", null, true, typeof(Camera));
        // The MainCamera tag is what Camera.main looks up.
        cam.tag = "MainCamera";
        var fit = cam.AddComponent<CameraSetting>();
        fit.ratioType = CameraSetting.RatioType.Cut;
        // The side camera is a prefab: active itself, under an inactive holder so that only its clones are in the scene.
        GameObject scissor = fit.m_objBackScissor = Make("BackScissor", Make("Prefabs", null, false), true, typeof(Camera), typeof(Image));
        // The side script on the prefab uses the prefab's own Camera and Image.
        var side = scissor.AddComponent<CameraSide>();
        side.target = scissor.GetComponent<Camera>();
        side.pattern = scissor.GetComponent<Image>();
        side.colors = StageColors();
        // A second CameraSide at the root drives the main camera and its own Image.
        var back = Make("CameraSide", null, true, typeof(Image)).AddComponent<CameraSide>();
        back.target = cam.GetComponent<Camera>();
        back.pattern = back.GetComponent<Image>();
        back.colors = StageColors();

        // Holds one mesh per language code. Show prints the current mesh's name.
        var logo = Make("TitleLogo", null, true, typeof(MeshFilter)).AddComponent<TitleObject>();
        logo.localizeMesh = new[] {
            new LocalizeMesh { languageCode = "en", mesh = new Mesh { name = "title_en" } },
            new LocalizeMesh { languageCode = "ko", mesh = new Mesh { name = "title_ko" } } };
        Add<TweenCollider>("Bumper", null).tweenTarget = glow;
        var qm = Add<QuestManager>("QuestManager", null);
        qm.questFormat = "quest_format";
        qm.noQuestText = "quest_none";
        // The Title scene also gets a StageManager and Player, like Game and Infinite.
        Stage();
    }

    public static void Game()
    {
        // The Game scene is a stage plus two capture images, the recording HUD at the root and a
        // home button.
        Stage();
        var capture = Add<CaptureResult>("CaptureResult", null);
        capture.captureCamera = Add<Camera>("CaptureCamera", capture.gameObject);
        capture.captureImage = new[] { Add<RawImage>("CaptureImage1", capture.gameObject), Add<RawImage>("CaptureImage2", capture.gameObject) };
        Hud(null);
        // The method group binds to the GameManager instance that exists while the scene is being
        // built.
        Btn("HomeButton", null, GameManager.Instance.MoveTitle);
    }

    /// <summary>
    /// The Infinite scene is a stage and a home button, without the capture objects or the HUD.
    /// </summary>
    public static void Infinite()
    {
        Stage();
        Btn("HomeButton", null, GameManager.Instance.MoveTitle);
    }

    static void Stage()
    {
        var stage = Add<StageManager>("StageManager", null);
        // The Player is a child of the StageManager, and only its Transform is stored.
        stage.player = Make("Player", stage.gameObject).transform;
    }

    static void Hud(GameObject parent)
    {
        var hud = Add<EveryplayHUD>("EveryplayHUD", parent);
        // The recording icon starts hidden.
        hud.targetObject = Img("RecordingIcon", hud.gameObject, "rec_icon", false).gameObject;
    }
}
