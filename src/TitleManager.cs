/*
 * Runs the title screen. It listens for stage, coin and language changes and keeps the play
 * button, gacha button, coin labels and per-platform art in step with them. It also routes the
 * Escape key to whichever popup is open. Awake subscribes to the static callbacks and OnDestroy
 * removes them. Start schedules an interstitial ad after ShowAdsDelay, which most buttons cancel
 * with CancelInvoke, and then InitUI fills the coin text and picks the iPhone (0) or other (1)
 * layout. The openUI field, changed only through SetPopupStatus by the Show and Hide methods,
 * decides what Escape closes, and Update returns early while any overlay is active.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour
{
    /// <summary>
    /// Which popup Escape should close. Setting_Local and Setting_Credit sit on top of Setting, so
    /// hiding them returns the state to Setting rather than None.
    /// </summary>
    public enum OpenUI
    {
        None,
        Dogs,
        Gacha,
        Setting,
        Setting_Local,
        Setting_Credit,
        Buy_gold,
    }
    /// <summary>
    /// Static, so the value outlives this object. It is set when the level selector is shown and
    /// cleared by PlayInfinite. InitUI reopens the selector while it is still set and no
    /// stage-open, free-gold or time-refresh event is pending.
    /// </summary>
    public static bool isShowMap = false;
    public static bool isNotice = false;

    /// <summary>
    /// Every label in the array receives the same animated coin count.
    /// </summary>
    public UnityEngine.UI.Text[] textCoins = null;

    /// <summary>
    /// Scales the count animation to 100 * countSpeed coins per second, so a change of 250 coins at
    /// speed 1 takes 2.5 seconds.
    /// </summary>
    public float countSpeed = 1.0f;

    public UnityEngine.UI.Button playButton = null;
    public UnityEngine.UI.Button saveButton = null;
    public UnityEngine.UI.Button loadButton = null;
    public UnityEngine.UI.Button freeButton = null;

    public UnityEngine.Animator animatorButtons = null;

    public UnityEngine.UI.Image playButtonImage = null;

    public UnityEngine.UI.Image moreButton = null;
    public UnityEngine.UI.Image boardButton = null;
    public UnityEngine.UI.Image achieveButton = null;
    public UnityEngine.UI.Image LanguageImage = null;
    public UnityEngine.Sprite playButtonSprite = null;
    public UnityEngine.Sprite unlockButtonSprite = null;
    /// <summary>
    /// These sprite arrays are indexed by platformFlag: element 0 on iPhone, element 1 elsewhere.
    /// An array shorter than that leaves its button sprite unchanged.
    /// </summary>
    public UnityEngine.Sprite[] moreSprites = null;
    public UnityEngine.Sprite[] boardSprites = null;
    public UnityEngine.Sprite[] achieveSprites = null;

    /// <summary>
    /// In copyImage and creditText, only the element whose index equals platformFlag stays active
    /// and all others are hidden.
    /// </summary>
    public UnityEngine.GameObject[] copyImage = null;
    public UnityEngine.GameObject[] creditText = null;
    public Selectable firstSelected = null;

    /// <summary>
    /// On TV these objects are hidden and then shown again once firstSelected has taken focus.
    /// </summary>
    public GameObject[] selectObject = null;

    public PlatformObject[] platformObjects = null;

    public LocalizeImage[] localizeSprite = null;

    public Button gachaButton = null;
    /// <summary>
    /// Coin total at or above which the gacha button is enabled and plays its highlight animation.
    /// </summary>
    public int gachaPay = 100;
    public GachaUI gachaUI = null;
    public GameObject DogsPopup = null;
    public GameObject GachaPopup = null;
    public Animator SettingPopup = null;
    public Animator LocalizePopup = null;
    public Animator CreditPopup = null;
    public Animator BuyGoldPopup = null;

    public QuestListUI questListUI = null;
    public CoinCollectUI freegoldUI = null;
    public StageLevelSelectUI levelUI = null;
    public TimeRefreshUI timeRefreshUI = null;
    public OpenStageUI openStageUI = null;
    public EveryplayMenuUI everyplayUI = null;

    public ModalPanelDetails SaveDetail = null;
    public ModalPanelDetails QuitDetail = null;

    public float ShowAdsDelay = 1.5f;

    public GameObject TestButton = null;

    /// <summary>
    /// Last stage reported by ChangeStage, which PlayGame passes to OpenStage. It stays -1 until
    /// the first callback.
    /// </summary>
    int selectedStage = -1;

    /// <summary>
    /// The handlers are attached to static events, so OnDestroy must remove exactly the same ones.
    /// Otherwise the events would keep calling this object after it is gone.
    /// </summary>
    void Awake()
    {
        GameManager.ChangeStageCallback += ChangeStage;
        GameManager.AddCoinCallback += ChangeCoin;
        GameManager.SpendCoinCallback += ChangeCoin;

        // If Localization does not exist yet, later language changes never reach LanguageUpdate,
        // though InitUI still calls it once.
        if(Localization.Instance != null)
        {
            Localization.Instance.localizingAction += LanguageUpdate;
        }
    }

    void OnDestroy()
    {
        GameManager.ChangeStageCallback -= ChangeStage;
        GameManager.AddCoinCallback -= ChangeCoin;
        GameManager.SpendCoinCallback -= ChangeCoin;
        if (Localization.Instance != null)
        {
            Localization.Instance.localizingAction -= LanguageUpdate;
        }
    }

    // Use this for initialization
    void Start()
    {
        
        if(TestButton != null) {
            TestButton.SetActive(GameManager.Instance.isTest);
        }

        if (!Application.isEditor)
        {
            if (AdsManager.Instance != null)
            {
                AdsManager.Instance.QueryPoints();
            }
        }

        // ShowADs runs after ShowAdsDelay seconds unless a popup or button calls
        // CancelInvoke("ShowADs") first.
        Invoke("ShowADs", ShowAdsDelay);
        // On TV builds, focus is placed on firstSelected so that a control starts out selected.
        if (GameManager.Instance.isTV) {
            InitSelect();
        }

        GoogleAnalyticsV4 ga = GoogleAnalyticsV4.getInstance();
        if (ga != null) {
            ga.LogScreen("Title");
        }
        
        // InitUI runs last, after the ad timer and TV focus are set up.
        InitUI();
    }

    /// <summary>
    /// Skipped on TV and for players who have removed ads. Sound is paused for the interstitial and
    /// resumed from its result callback whatever the result is.
    /// </summary>
    void ShowADs() {
        if (GameManager.Instance.isTV) {
            return;
        }

        if (!GameManager.Instance.IsNoADs) {
            GameManager.PauseSound();
            GameManager.Instance.ShowInterstitialAD((result)=>{
                GameManager.ResumeSound();
                return;
            });
        }
    }

    /// <summary>
    /// The objects are hidden first and only reshown by SetSelect when firstSelected is assigned,
    /// so without it they stay hidden.
    /// </summary>
    void InitSelect() {
        if(selectObject != null) {
            for(int f = 0 ; f < selectObject.Length ; f++) {
                if(selectObject[f] != null) {
                    selectObject[f].SetActive(false);
                }
            }
        }

        SetSelect();
    }

    void SetSelect() {
        if (firstSelected != null)
        {
            firstSelected.Select();

            if (selectObject != null)
            {
                for(int f = 0 ; f < selectObject.Length ; f++) {
                    if(selectObject[f] != null) {
                        selectObject[f].SetActive(true);
                    }
                }
            }
        }
    }

    public void CancelADs() {
        CancelInvoke("ShowADs");
    }
   
    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance != null && GameManager.Instance.IsProgress)
        {
            return;
        }

        if(openStageUI != null) {
            // The stage-open flag is consumed once: the ad is cancelled, the panel shown and the
            // flag cleared so it does not trigger again next frame.
            if(GameManager.Instance.isOpenStage) {
                CancelADs();
                openStageUI.Show(0, null);
                GameManager.Instance.isOpenStage = false;
            }

            if(openStageUI.IsEnable) {
                return;
            }
        }

        if (timeRefreshUI != null)
        {
            if (timeRefreshUI.IsEnable)
            {
                return;
            }
            // Needs both the free-gold and time-refresh flags. The callback passes the randomly
            // chosen stage and the panel's answer to UpdateHiddenStage, then refreshes quests.
            if (GameManager.Instance.isGetFreeGold && GameManager.Instance.isTimeRefresh)
            {
                int rndStage = GameManager.Instance.RandomStageIndex();
                CancelADs();
                timeRefreshUI.Show(rndStage, (bool isChange) => {
                    GameManager.Instance.UpdateHiddenStage(rndStage, isChange);
                    QuestManager.Instance.UpdateQuest();
                });
            }
        }

        if (levelUI != null && levelUI.IsEnable)
        {
            return;
        }

        if (questListUI != null && questListUI.IsOpen)
        {
            return;
        }

        if (everyplayUI != null && everyplayUI.IsEnable)
        {
            return;
        }

        // While a quit request is pending, the modal-panel check is skipped so Escape still
        // reaches the code below, where isQuitGame makes it a no-op.
        if (!isQuitGame)
        {
            var modalPanel = ModalPanel.Instance();
            if (modalPanel.isModalView)
            {
                return;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Outside the editor, Escape first dismisses a visible interstitial from the ad plugin
            // before touching the title screen.
            if(!Application.isEditor && TnkAd.Plugin.Instance.isInterstitialAdVisible()) {
                TnkAd.Plugin.Instance.onBackPressed();
            } else {
                // With no popup open, Escape asks to quit, unless the free-gold panel is showing
                // or a quit is already pending.
                if (openUI == OpenUI.None)
                {
                    if (freegoldUI != null && freegoldUI.gameObject.activeSelf)
                   {
                       return;
                   }
                   else
                   {
                       if (isQuitGame)
                       {
                           return;
                       }

                       // Off TV, the ad manager's quit screen is tried first, and the title's own
                       // dialog is scheduled 0.1 seconds later only when that returns false.
                       // isQuitGame then blocks repeat presses until ShowQuit's callback clears
                       // it.
                       if (!Application.isEditor && !GameManager.Instance.isTV) {
                           if (!AdsManager.Instance.ShowQuit()) {
                               Invoke("ShowQuit", 0.1f);
                               isQuitGame = true;
                           }
                       } else {
                           Invoke("ShowQuit", 0.1f);
                           isQuitGame = true;
                       }
                   }
                }
                else if (openUI == OpenUI.Dogs)
                {
                    HideDogs();
                }
                else if (openUI == OpenUI.Gacha)
                {
                    HideGacha();
                }
                else if (openUI == OpenUI.Setting)
                {
                    HideSetting();
                }
                else if (openUI == OpenUI.Setting_Local)
                {
                    HideLocalize();
                }
                else if (openUI == OpenUI.Setting_Credit)
                {
                    HideCredit();
                }
                else if (openUI == OpenUI.Buy_gold)
                {
                    HideBuyGold();
                }
            }
            
        }
    }

    /// <summary>
    /// coinValue and afterCoin are seeded with the stored total before ChangeCoin. CoinCounter then
    /// finds no difference and writes the number straight to the labels instead of counting up from
    /// zero.
    /// </summary>
    void InitUI()
    {

        coinValue = GameManager.Instance.GetCoin();
        afterCoin = coinValue;
        ChangeCoin(coinValue);

        // Same threshold rule as ChangeCoin: with gachaPay 100, 99 coins disables the button and
        // plays idle, while 100 enables it and plays btn_color.
        if (gachaButton != null)
        {
            Animator animator = gachaButton.GetComponent<Animator>();
            if (coinValue >= gachaPay)
            {
                gachaButton.interactable = true;
                if(animator != null) {
                    animator.Play("btn_color");
                }
            }
            else
            {
                gachaButton.interactable = false;
                if(animator != null) {
                    animator.Play("idle");
                }
            }
        }

        // platformFlag is 0 on iPhone and 1 on every other platform. It selects the sprites, copy
        // images, credit text and store links used below and in Rate and CompanyAPPs. Cloud save
        // and load buttons exist only when it is 1.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platformFlag = 0;
            if (saveButton != null)
            {
                saveButton.gameObject.SetActive(false);
            }
            if (loadButton != null)
            {
                loadButton.gameObject.SetActive(false);
            }
        }
        else
        {
            platformFlag = 1;
            if (saveButton != null)
            {
                saveButton.gameObject.SetActive(true);
            }
            if (loadButton != null)
            {
                loadButton.gameObject.SetActive(true);
            }
        }

        // Each entry's target is shown or hidden by its iOS or Android flag for the current
        // platform. Entries without a target are skipped.
        if (platformObjects != null)
        {
            for (int f = 0; f < platformObjects.Length; f++)
            {
                if (platformObjects[f].target != null) {
                    if (platformFlag == 0)
                    {
                        platformObjects[f].target.SetActive(platformObjects[f].iOS);
                    }
                    else if(platformFlag == 1)
                    {
                        platformObjects[f].target.SetActive(platformObjects[f].Android);
                    }
                }
            }
        }

        if (boardButton != null && boardSprites != null && boardSprites.Length > platformFlag)
        {
            boardButton.sprite = boardSprites[platformFlag];
        }

        if (achieveButton != null && achieveSprites != null && achieveSprites.Length > platformFlag)
        {
            achieveButton.sprite = achieveSprites[platformFlag];
        }

        if (moreButton != null && moreSprites != null && moreSprites.Length > platformFlag)
        {
            moreButton.sprite = moreSprites[platformFlag];
        }

        if (copyImage != null)
        {
            for (int f = 0; f < copyImage.Length; f++)
            {
                if (f == platformFlag)
                {
                    copyImage[f].SetActive(true);
                }
                else
                {
                    copyImage[f].SetActive(false);
                }
            }
        }

        if (creditText != null)
        {
            for (int f = 0; f < creditText.Length; f++)
            {
                if (f == platformFlag)
                {
                    creditText[f].SetActive(true);
                }
                else
                {
                    creditText[f].SetActive(false);
                }
            }
        }

        if (freeButton != null) {
            freeButton.gameObject.SetActive(true);
        }

        LanguageUpdate();

        // Returning to the title reopens the level selector only when no other event panel is
        // about to claim the screen in Update.
        if (isShowMap && !GameManager.Instance.isOpenStage && !GameManager.Instance.isGetFreeGold && !GameManager.Instance.isTimeRefresh) {
            ShowSelectLevel();
        }
    }

    /// <summary>
    /// Uses the first localizeSprite whose languageCode matches the selected language. With no
    /// match the current sprite stays. It also runs from Localization's change event.
    /// </summary>
    void LanguageUpdate()
    {
        if (LanguageImage != null)
        {
            string languageCode = Localization.Instance.GetSelectLanguage();

            if (localizeSprite != null)
            {
                for (int f = 0; f < localizeSprite.Length; ++f)
                {
                    if (localizeSprite[f].languageCode == languageCode)
                    {
                        LanguageImage.sprite = localizeSprite[f].sprite;
                        break;
                    }
                }
            }
        }
    }

    public void JumpKey()
    {
        StageManager.Instance.JumpKey();
    }

    public void JumpKeyUp()
    {
        StageManager.Instance.JumpKeyUp();
    }

    /// <summary>
    /// isOpenStage comes from the last ChangeStage. An open stage goes straight to level select,
    /// while a locked one is passed to OpenStage with ShowSelectLevel as its callback.
    /// </summary>
    public void PlayGame()
    {
        CancelInvoke("ShowADs");

        if (isOpenStage)
        {
            ShowSelectLevel();
        }
        else
        {
            GameManager.Instance.OpenStage( selectedStage, ShowSelectLevel);
        }
    }

    /// <summary>
    /// Clearing isShowMap keeps InitUI from reopening the level selector when the title scene
    /// returns.
    /// </summary>
    public void PlayInfinite()
    {
        CancelInvoke("ShowADs");
        isShowMap = false;
        GameManager.Instance.InfiniteGame();
    }

    /// <summary>
    /// Sets isShowMap so a later InitUI reopens the selector. Without a levelUI the game is started
    /// directly.
    /// </summary>
    public void ShowSelectLevel()
    {
        if (levelUI != null)
        {
            isShowMap = true;
            levelUI.Show(GameManager.Instance.GetStageIndex(), null);
        }
        else
        {
            GameManager.Instance.PlayGame();
        }
    }

    /// <summary>
    /// Reached through Invoke from Update. isQuitGame is cleared when the quit dialog's callback
    /// runs, or immediately when there is no QuitUI, so Escape works again.
    /// </summary>
    public void ShowQuit()
    {
        if (QuitUI.Instance != null)
        {
            CancelInvoke("ShowADs");
            QuitUI.Instance.Show(() =>
            {
                isQuitGame = false;
            });
        }
        else
        {
            isQuitGame = false;
        }
    }

    public void ShowFreeGold()
    {
        CancelInvoke("ShowADs");
        AdsManager.Instance.ShowOfferwall();
    }

    public void ShowLeaderboard()
    {
        CancelInvoke("ShowADs");
        GameManager.Instance.ShowLeaderboard();
    }

    public void ShowAchievement()
    {
        CancelInvoke("ShowADs");
        GameManager.Instance.ShowAchievement();
    }

    /// <summary>
    /// Button 1 gets an empty action, and button 2 saves to the cloud under a fixed save name.
    /// </summary>
    public void ShowSaveSelect()
    {
        ModalPanel modalPanel = ModalPanel.Instance();
        if(modalPanel != null) {
            SaveDetail.button1Details.action = delegate() {
            };
            SaveDetail.button2Details.action = delegate() {
                GameManager.Instance.SaveToCloud("follow_way_saved");
            };
            
            modalPanel.NewChoice(SaveDetail, null, null);
        }
    }

    public void ShowLoadSelect()
    {
        GameManager.Instance.LoadFromCloud();
    }

    public void ShowFetch()
    {
        GameManager.Instance.DoFetchAll(null);
    }

    public void RestoreAnimal()
    {
        GameManager.Instance.RestoreAnimal();
    }


    public void ButtonOpen(bool value)
    {
        if (animatorButtons != null)
        {
            animatorButtons.SetBool("Open", value);
        }
    }

    /// <summary>
    /// The Show methods cancel the pending ad; ShowLocalize, ShowCredit and ShowEveryplay do not.
    /// </summary>
    public void ShowDogs()
    {
        CancelInvoke("ShowADs");

        if (DogsPopup != null)
        {
            DogsPopup.SetActive(true);
            SetPopupStatus(OpenUI.Dogs);
        }
    }

    public void HideDogs()
    {
        if (DogsPopup != null)
        {
            DogsPopup.SetActive(false);
            SetPopupStatus(OpenUI.None);
        }
    }

    public void ShowGacha()
    {
        CancelInvoke("ShowADs");

        if (GachaPopup != null)
        {
            GachaPopup.SetActive(true);
            SetPopupStatus(OpenUI.Gacha);
        }
    }

    /// <summary>
    /// Leaves openUI at Gacha while a draw is running, so Escape does nothing until it ends.
    /// Closing goes through gachaUI, not GachaPopup, and nothing happens when gachaUI is unset.
    /// </summary>
    public void HideGacha()
    {
        if (gachaUI != null)
        {
            if (gachaUI.IsGacha)
            {
                return;
            }

            gachaUI.CloseGacha();
            SetPopupStatus(OpenUI.None);
        }
    }

    public void ShowSetting()
    {
        CancelInvoke("ShowADs");

        if (SettingPopup != null)
        {
            SettingPopup.Play("pop_setting_open");
            SetPopupStatus(OpenUI.Setting);
        }
    }

    public void HideSetting()
    {
        if (SettingPopup != null)
        {
            SettingPopup.Play("pop_setting_close");
            SetPopupStatus(OpenUI.None);
        }
    }

    public void ShowLocalize()
    {
        if(LocalizePopup != null) {
            LocalizePopup.Play("pop_credit_open");
            SetPopupStatus(OpenUI.Setting_Local);
        }
    }

    /// <summary>
    /// Returns the state to Setting because the language popup is opened from inside Setting.
    /// </summary>
    public void HideLocalize()
    {
        if(LocalizePopup != null) {
            LocalizePopup.Play("pop_credit_close");
            SetPopupStatus(OpenUI.Setting);
        }
    }

    public void ShowCredit()
    {
        if(CreditPopup != null) {
            CreditPopup.Play("pop_credit_open");
            SetPopupStatus(OpenUI.Setting_Credit);
        }
    }

    public void HideCredit()
    {
        if(CreditPopup != null) {
            CreditPopup.Play("pop_credit_close");
            SetPopupStatus(OpenUI.Setting);
        }
    }

    public void ShowBuyGold()
    {
        CancelInvoke("ShowADs");

        if (BuyGoldPopup != null)
        {
            BuyGoldPopup.Play("pop_setting_open");
            SetPopupStatus(OpenUI.Buy_gold);
        }
    }

    public void HideBuyGold()
    {
        if (BuyGoldPopup != null)
        {
            BuyGoldPopup.Play("pop_setting_close");
            SetPopupStatus(OpenUI.None);
        }
    }

    public void ShowEveryplay()
    {
        if (everyplayUI != null) {
            everyplayUI.Show(null);
        }
    }

    OpenUI openUI = OpenUI.None;
    public void SetPopupStatus(OpenUI status)
    {
        openUI = status;
    }

    /// <summary>
    /// Picks a store link by platformFlag. On iPhone the link format depends on whether the OS
    /// version is at least 7.
    /// </summary>
    public void Rate()
    {
        if (platformFlag == 0)
        {
            string appID = "YOUR_APP_STORE_ID";
            if (GalberioLibs.Util.iOSVersion >= 7.0f)
            {
                Application.OpenURL(string.Format("itms-apps://itunes.apple.com/app/id{0}", appID));
            }
            else
            {
                Application.OpenURL(string.Format("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id={0}", appID));
            }
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.followway");
        }
    }

    public void CompanyAPPs()
    {
        if (platformFlag == 0)
        {
            string id = "YOUR_APP_STORE_ARTIST_ID";
            if (GalberioLibs.Util.iOSVersion >= 7.0f)
            {
                Application.OpenURL(string.Format("itms-apps://itunes.apple.com/artist/id{0}", id));
            }
            else
            {
                Application.OpenURL(string.Format("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewArtist?id={0}", id));
            }
        }
        else
        {
            Application.OpenURL("http://play.google.com/store/apps/dev?id=YOUR_PLAY_DEVELOPER_ID");
        }
    }

    /// <summary>
    /// selectedStage and isOpenStage change only when playButton is assigned. If stage - 1 has
    /// data, the button is enabled only when that stage is cleared, and then its sprite shows play
    /// or unlock by whether the current stage is open. Example: previous stage cleared and current
    /// locked gives an enabled unlock button, and PlayGame then goes through OpenStage. With no
    /// previous data, the button is enabled only when the stage itself is open.
    /// </summary>
    void ChangeStage(int stage)
    {
        Debug.Log("Stage : " + stage);
        if (playButton != null)
        {
            StageData current = GameManager.Instance.GetStageData(stage);
            selectedStage = stage;
            if (current != null)
            {
                isOpenStage = current.isOpen();
                StageData previous = GameManager.Instance.GetStageData(stage - 1);
                if (previous != null)
                {
                    if (previous.isClear())
                    {
                        if (current.isOpen())
                        {
                            if (playButtonImage != null)
                            {
                                playButtonImage.sprite = playButtonSprite;
                            }
                        }
                        else
                        {
                            if (playButtonImage != null)
                            {
                                playButtonImage.sprite = unlockButtonSprite;
                            }
                        }
                    }
                    playButton.interactable = previous.isClear();
                }
                else
                {
                    if (current.isOpen())
                    {
                        if (playButtonImage != null)
                        {
                            playButtonImage.sprite = playButtonSprite;
                        }
                    }
                    playButton.interactable = current.isOpen();
                }
            }
            else
            {
                isOpenStage = false;
            }
        }
    }

    /// <summary>
    /// Receives the new total from both the add and spend callbacks. A running count is stopped
    /// first so only one CoinCounter writes the labels. A negative total shows 0 without animating.
    /// </summary>
    void ChangeCoin(int value)
    {
        if (gachaButton != null)
        {
            Animator animator = gachaButton.GetComponent<Animator>();
            if (value >= gachaPay)
            {
                gachaButton.interactable = true;
                if (animator != null)
                {
                    animator.Play("btn_color");
                }
            }
            else
            {
                gachaButton.interactable = false;
                if (animator != null)
                {
                    animator.Play("idle");
                }
            }
        }


        if (value >= 0)
        {
            if (isCoinCount)
            {
                // Stopping by name works because CoinCounter is started by name. The next count
                // starts from the partly counted afterCoin, so the labels do not jump back.
                StopCoroutine("CoinCounter");
            }

            StartCoroutine("CoinCounter", value);
        }
        else
        {
            if (textCoins != null)
            {
                for(int f = 0 ; f < textCoins.Length ; f++) {
                    textCoins[f].text = "0";
                }
            }
        }
    }

    /// <summary>
    /// coinValue is the last total fully counted to, and afterCoin is the number currently
    /// displayed. They differ only while a count runs.
    /// </summary>
    int coinValue = 0;
    int afterCoin = 0;

    int tapjoyCoin = 0;

    /// <summary>
    /// Counts from the displayed afterCoin to value over |before - value| / (100 * countSpeed)
    /// seconds. For example, 150 to 400 at countSpeed 1 takes 2.5 s. When value already equals
    /// coinValue, the loop is skipped and the labels snap to it.
    /// </summary>
    IEnumerator CoinCounter(int value)
    {
        if (coinValue != value)
        {
            isCoinCount = true;

            int before = afterCoin;
            float duration = Mathf.Abs((before - value) / (100f * countSpeed));

            float timer = 0f;

            while (timer < 1f)
            {
                // timer rises by the fraction of the duration that passed this frame and is capped
                // at 1, so the last step lands exactly on value.
                timer = Mathf.Min(1f, timer + (Time.deltaTime / duration));
                afterCoin = (int)Mathf.Lerp(before, value, timer);

                if(textCoins != null) {
                    for(int f = 0 ; f < textCoins.Length ; f++) {
                        textCoins[f].text = afterCoin.ToString();
                    }
                }

                yield return new WaitForEndOfFrame();
            }

            coinValue = value;
            
        }
        afterCoin = coinValue;

        if (textCoins != null) {
            for(int f = 0 ; f < textCoins.Length ; f++) {
                textCoins[f].text = coinValue.ToString();
            }
        }
        yield return null;

        // The flag clears one frame after the final labels are written, so ChangeCoin may still
        // call StopCoroutine during that frame.
        isCoinCount = false;
    }

    bool isCoinCount = false;

    void QuitGame()
    {
        Application.Quit();
    }

    public void ShowTest()
    {
        GameManager.Instance.ShowTest();
    }

    public void StageReset()
    {
        GameManager.Instance.ResetStage();
    }

    public void StageAllClear()
    {
        GameManager.Instance.ClearALL();
    }

    public void AnimalReset()
    {
        GameManager.Instance.ResetAnimal();
    }

    bool isOpenStage = false;
    /// <summary>
    /// Stays -1 until InitUI runs, so no platform sprite, image or store branch matches before
    /// then.
    /// </summary>
    int platformFlag = -1;
    bool isQuitGame = false;
}
