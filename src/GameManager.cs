using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

using LitJson;
using GalberioLibs;

public class GameManager : MonoBehaviour
{
	private static GameManager instance = null;
	public static GameManager Instance {
		get { return instance; }
	}

	public List<StageData> stageData;
    public List<AnimalData> animalData;

    public List<BuyGoldData> goldData;
	public Sprite iconGold;

    public bool isTest;

    public int currentLevel;

    public int ShowMinCountAD = 1;
    public int ShowMaxCountAD = 20;

    private int currentStage;
    private int currentAnimal;
    private int playCount;
    private int showAD;

    private int bestInfinite;

    public int freeInterval = 360;
    public string notifyTitle = "Free Coins";
    public string notifyContent = "Free gift time!!";

    private string freeCoin = string.Empty;

    private bool isLoadLevel;

    public bool isTimeRefresh {
    	get;
    	set;
    }

    public bool isGetFreeGold {
    	get;
    	set;
    }

    public bool isOpenStage {
        get;
        set;
    }

    private string[] usedCoupon;

    private bool isRestoreStage;

    private bool isNoADs;
    private bool isNoPush;

    public string TitleSceneName = "Title";
    public string GameSceneName = "Game";
    public string InfiniteSceneName = "Infinite";

    public MoveScene sceneManager;
    public GameManagerUI specialUI;

    private AudioSource audioSource;

    public SKU NoADsSKU;

    public IAP iapManager;

	#region Init
    void Awake()
    {
        // Game Init
        if(instance == null) {
            instance = this;
            isTV = Util.DetectAndroidTV();
            LoadData();
        } else if (instance != this) {
			Destroy(this.gameObject);
			
			return;
       	}

        DontDestroyOnLoad(this.gameObject);

		#if UNITY_ANDROID
		
		Application.targetFrameRate = 60;
		
		#endif

    }
    
    void Start()
	{
		Debug.Log("Is TV : " + isTV);

        if(this.audioSource == null) {
			this.audioSource = this.gameObject.AddComponent<AudioSource>();
		}

		#if UNITY_ANDROID

		if (Application.platform == RuntimePlatform.Android)
		{
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.EnableSavedGames()
				.Build();
			GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
			GooglePlayGames.PlayGamesPlatform.Activate();
		}

		#endif

		if (!Social.localUser.authenticated)
		{
			Debug.Log ("Game Service (Game Center) wasn't authenticate.");
			this.SocialAuthenticate(delegate(bool success) {
				Debug.Log("Social Login => " + success);
			});
		}
		else
		{
			Debug.Log("Game Service (Game Center) was authenticated.");
		}

        GoogleAnalyticsV4 ga = GoogleAnalyticsV4.getInstance();
        if(ga != null)
            ga.StartSession();


	}

	public void Init()
	{
        StartCoroutine("StartInit");
	}


    System.Collections.IEnumerator StartInit()
    {
        ShowProgress(0f);

        ClearBadgeNumber();

        if(iapManager != null) {
            iapManager.transform.SetParent(this.transform, false);

            List<string> skus = new List<string>();
            List<string> nonConsume = new List<string>();
            foreach(AnimalData data in this.animalData) {
                if(data.iapSKU != null) {
                    if(Application.platform == RuntimePlatform.IPhonePlayer) {
                        if(!string.IsNullOrEmpty(data.iapSKU.apple)) {
                            skus.Add(data.iapSKU.getSKU());
                        }

                    } else {
                        if(!string.IsNullOrEmpty(data.iapSKU.google)) {
                            skus.Add(data.iapSKU.getSKU());
                            nonConsume.Add(data.iapSKU.getSKU());
                        }
                    }
                }
            }

            if(this.goldData != null) {
                foreach(BuyGoldData data in this.goldData) {
                    if(!string.IsNullOrEmpty(data.iapSKU.getSKU())) {
                        skus.Add(data.iapSKU.getSKU());
                    }
                }
            }

            if(this.NoADsSKU != null && !string.IsNullOrEmpty(NoADsSKU.getSKU())) {
                skus.Add(NoADsSKU.getSKU());
                nonConsume.Add(NoADsSKU.getSKU());
            }


            iapManager.restoreIAPCallback = this.RestoreAnimalResult;
            this.iapManager.InitIAP(skus.ToArray(), nonConsume.ToArray());
        }
        

        if(!isTest) {
            this.isRestoreStage = PlayerPrefs.HasKey("RestoreStage");
            if (!isRestoreStage) {
                yield return StartCoroutine("RestoreStage");
            }
        }

        UpdateShowADCount();

        HideProgress();
        MoveTitle();
    }
    #endregion 

	//Load Data	
	void LoadData()
	{
        this.isNoADs = PlayerPrefs.HasKey("NoADs") || isTV;
        this.isNoPush = PlayerPrefs.GetInt("PushAlert", 0) == 1;

        currentAnimal = PlayerPrefs.GetInt("Current Animal", 0);
		currentStage = PlayerPrefs.GetInt("Current Stage", 0);

        bestInfinite = MD5Value.Instance.SetInt("bestInfinite", int.Parse(PlayerPrefs.GetString("bestInfinite", "0")));
        MD5Value.Instance.SetInt("hidden", PlayerPrefs.GetInt("Hidden Stage", -1));

        if(PlayerPrefs.HasKey("My Coins")) {
            int gold = MD5Value.Instance.SetInt("gold", int.Parse(PlayerPrefs.GetString("My Coins", "0")));
            // Change PlayerPref Key
            PlayerPrefs.DeleteKey("My Coins");
            PlayerPrefs.SetInt("My Golds", gold);
            PlayerPrefs.Save();

        } else {
            MD5Value.Instance.SetInt("gold", PlayerPrefs.GetInt("My Golds", 0));
        }

		freeCoin = PlayerPrefs.GetString("Free Coins", UnbiasedTime.Instance.Now().ToString(CultureInfo.InvariantCulture));

        string coupons = PlayerPrefs.GetString("UsedCoupon", string.Empty);
        usedCoupon = coupons.Split(',');

		for(int i = 0; this.stageData != null && i < this.stageData.Count; i++) {
            this.stageData[i].Init();

            if(i == 0 && this.stageData[i].level < 0)
            {
                this.stageData[i].SetLevel(0, false);
            }
        }

        for( int i = 0; this.animalData != null && i < this.animalData.Count; i++) {
            if(i == 0) {
                animalData[i].Init(1);
            } else {
                animalData[i].Init(0);
            }

        }

        // Sound Setting
        if(PlayerPrefs.GetInt("SoundEffect", 0) == 1) {
            AudioListener.volume = 0;
        } else {
            AudioListener.volume = 1;
        }
    }

    public bool CheckCoupon(string code) {
        string coupons = PlayerPrefs.GetString("UsedCoupon", string.Empty);
        usedCoupon = coupons.Split(',');

        if(usedCoupon != null) {
            for(int i = 0; i < usedCoupon.Length; ++i){
                if(usedCoupon[i].Equals(code)){
                    return false;
                }
            }
        }

        return true;
    }


    public delegate void CallbackReturnInt(int value);
    public static CallbackReturnInt ChangeStageCallback;
    public static CallbackReturnInt OpenStageCallback;
	public static CallbackReturnInt ChangeAnimalCallback;
    public static CallbackReturnInt AddCoinCallback;
    public static CallbackReturnInt SpendCoinCallback;
	public delegate void CallbackReturnVoid();
	public static CallbackReturnVoid ResetCallback;
    public static CallbackReturnVoid RestoreADsCallback;
    public delegate void CallbackReturnBool(bool flag);
    public static CallbackReturnBool ShadowCallback;
    public delegate void CallbackReturnIntBool(int value, bool flag);
	public static CallbackReturnIntBool HiddenStageCallback;
    public static CallbackReturnIntBool StageSelectCallback;

    public int GetHiddenStage() {
        
        return MD5Value.Instance.GetInt("hidden");
    }

    public void ClearHiddenStage()
    {
        PlayerPrefs.SetInt("Hidden Stage", MD5Value.Instance.SetInt("hidden", -1));
        PlayerPrefs.Save();

        if(HiddenStageCallback != null)
        {
            HiddenStageCallback(0, false);
        }
    }

    public int RandomStageIndex()
    {
        return UnityEngine.Random.Range(0, LastStage());
    }

    public void UpdateHiddenStage(int stage, bool isChange)
    {
        isTimeRefresh = false;
        if(isChange) currentStage = stage;
        
        PlayerPrefs.SetInt("Hidden Stage", MD5Value.Instance.SetInt("hidden", stage));
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("Hidden Level", UnityEngine.Random.Range(0, 20));
        PlayerPrefs.Save();

        if(HiddenStageCallback != null)
        {
            HiddenStageCallback(stage + 1, isChange);
        }
    }

    public bool CheckFreeGift()
    {
        return (DateTime.Parse(freeCoin, CultureInfo.InvariantCulture) <= UnbiasedTime.Instance.Now());
    }

    public bool isTV {
        get;
        set;
    }

    public bool IsProgress {
        get {
            if(specialUI != null)
                return specialUI.IsProgress;

            return false;
        }
    }

    public string[] RemainFreeGift(bool isHour, string readyName = "READY")
    {
        long ticks = DateTime.Parse(freeCoin, CultureInfo.InvariantCulture).Ticks - UnbiasedTime.Instance.Now().Ticks;
        string[] result = null;

        if(ticks > 0)
        {
            TimeSpan time = TimeSpan.FromTicks(ticks);
            result = new string[2];
           
            if(isHour)
            {
                result[0] = string.Format("{0:00}:{1:00}", time.Hours, time.Minutes);
            }
            else
            {
                result[0] = time.Minutes.ToString("00");
            }

            result[1] = time.Seconds.ToString("00");
            
        }
        else
        {
            result = new string[]{readyName};
            
            ClearHiddenStage();
        }

        return result;
    }

    public void UpdateFreeGift()
    {
        isTimeRefresh = true;
        isGetFreeGold = false;

    	DateTime gift = UnbiasedTime.Instance.Now().AddMinutes(freeInterval);
		freeCoin = gift.ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString("Free Coins", freeCoin);
		PlayerPrefs.Save();

        if(!this.isNoPush)
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                Util.SendNotification(1, freeInterval * 60, Localization.Instance.Get(notifyTitle), Localization.Instance.Get(notifyContent), new Color32(0xff, 0x44, 0x44, 0xff));
            }
        }
    }

    public void ResetFreeGift()
    {
        if(PlayerPrefs.HasKey("Free Coins")) {
            PlayerPrefs.DeleteKey("Free Coins");
            PlayerPrefs.Save();
        }
    }

    public void AddPlayCount()
    {
        playCount++;
    }

    public int GetPlayCount()
    {
        return playCount;
    }

    public bool IsNoADs {
        get {
            return this.isNoADs;
        }
    }

    public bool IsNoPush {
        get {
            this.isNoPush = PlayerPrefs.GetInt("PushAlert", 0) == 1;
            return this.isNoPush;
        }
    }

    public void SetPushState(bool isOn)
    {
        if(isOn) {
            this.isNoPush = false;
        } else {
            this.isNoPush = true;
            
            if(Application.platform == RuntimePlatform.Android) {
                Util.CancelNotification(1);
            }
        }

        PlayerPrefs.SetInt("PushAlert", this.isNoPush ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void SetNoADs()
    {
        if(!PlayerPrefs.HasKey("NoADs")) {
            this.isNoADs = true;

            PlayerPrefs.SetString("NoADs", "SET");
            PlayerPrefs.Save();
        }
    }

    public bool CheckShowADCount()
    {
        return true;
    }

    public void UpdateShowADCount()
    {
        showAD = playCount + UnityEngine.Random.Range(ShowMinCountAD, ShowMaxCountAD + 1);

        Debug.Log("Play Count : " + playCount + " ShowAD : " + showAD);
    }

    public System.Collections.IEnumerator RestoreStage()
    {
        Debug.Log("Restore");

        if(Social.localUser == null)
            yield break;

        if(Social.localUser.authenticated)
        {
            Debug.Log("Restore -> authenticated");

            bool isNext = false;
            bool isRestore = false;

            ShowProgress(0f);

            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                IAchievement[] achievements = null;
                Social.LoadAchievements(delegate(IAchievement[] obj) {
                    achievements = obj;
                    isNext = true;
                });

                while(!isNext)
                {
                    yield return null;
                }

                if(achievements != null && this.stageData != null)
                {
                    WriteLog(string.Format("Achievement Count : {0}", achievements.Length.ToString()));
                    int i = 0;
                    for(; i < achievements.Length; i++)
                    {
                        if(this.stageData[i].GetPercentage() > (int)achievements[i].percentCompleted)
                        {
                            achievements[i].percentCompleted = this.stageData[i].GetPercentage();
                            isNext = false;
                            achievements[i].ReportProgress(delegate(bool success) {
                                isNext = true;
                            });
                            while(!isNext)
                            {
                                yield return null;
                            }
                        }
                        else if(achievements[i].percentCompleted > 0 && this.stageData[i].GetPercentage() != (int)achievements[i].percentCompleted)
                        {
                            isRestore = true;
                            this.stageData[i].SetLevel((int)(achievements[i].percentCompleted * (1f/100f) * this.stageData[i].levelCount), false);

                            for(int j = 0; j < this.stageData[i].level; j++)
                            {
                                this.stageData[i].SetLevelStatus(j, 0, true);
                            }
                        }
                    }

                    if(isRestore && ResetCallback != null)
                        ResetCallback();


                    HideProgress();
                }
            }
            else
            {
                Debug.Log("Restore -> authenticated -> Android");

                string achieveId = string.Empty;

                for (int i = 0; i < this.stageData.Count; ++i)
                {
                    achieveId = GetStageAchievementGoogle(i+1);

                    GooglePlayGames.BasicApi.Achievement achieve = GooglePlayGames.PlayGamesPlatform.Instance.GetAchievement(achieveId);

                    if (achieve != null && achieve.IsUnlocked && this.stageData[i].GetPercentage() < 100f)
                    {
                        isRestore = true;
                        this.stageData[i].SetLevel(this.stageData[i].levelCount, false);

                        for(int j = 0; j < this.stageData[i].level; j++)
                        {
                            this.stageData[i].SetLevelStatus(j, 0, true);
                        }
                    }
                }

                if(isRestore && ResetCallback != null)
                    ResetCallback();

                HideProgress();
            }

            PlayerPrefs.SetInt("RestoreStage", 1);
            PlayerPrefs.Save();


        }


        yield break;
    }

    public int GetCoin()
    {
        return MD5Value.Instance.GetInt("gold");
    }

    public void AddCoin(int value)
    {
        if(value <= 0)
            return;

        int coin = GetCoin();

        if(coin < 999999999)
        {
            int total = coin + value;

            if(total > 999999999)
            {
                coin = MD5Value.Instance.SetInt("gold", 999999999);
            }
            else
            {
                coin = MD5Value.Instance.AddToInt("gold", value);
            }

            PlayerPrefs.SetInt("My Golds", coin);
            PlayerPrefs.Save();
        }

        if(AddCoinCallback != null)
        {
            AddCoinCallback(coin);
        }
    }

    public bool SpendCoin(int value)
    {
        if(value <= 0)
            return false;

        int coin = GetCoin();
        if(coin >= value)
        {
            coin = MD5Value.Instance.AddToInt("gold", -value);

            PlayerPrefs.SetInt("My Golds", coin);
            PlayerPrefs.Save();

            if(SpendCoinCallback != null)
            {
                SpendCoinCallback(coin);
            }
            return true;
        }

        return false;
    }

    /* Animal */
    public int GetAnimalIndex() {
        return currentAnimal;
    }

    public int GetAnimalCount()
    {
        if(this.animalData != null)
            return this.animalData.FindAll(delegate(AnimalData a) {return a.status > 0;}).Count;

        return 0;
    }

    public AnimalData GetAnimalData() {
        return GetAnimalData(currentAnimal);
    }

    public AnimalData GetAnimalData(int index) {
        
        if(index >= 0 && this.animalData != null && this.animalData.Count > index) {
            return this.animalData[index];
        }

        return null;
    }

    public GameObject GetAnimalPrefab() {
        return GetAnimalPrefab(this.GetAnimalData());
    }

    public GameObject GetAnimalPrefab(string name) {
        if(this.animalData != null) {
            AnimalData data = this.animalData.Find(delegate(AnimalData a) { return a.name.Equals(name); });

            return GetAnimalPrefab(data);
        }

        return null;
    }

    public GameObject GetAnimalPrefab(AnimalData animal) {
        if(animal != null){
            return animal.prefab;
        }

        return null;
    }

    public bool ChangeAnimal(int index) {
        if(currentAnimal != index) {
            if(isTest) {
                currentAnimal = index;

                PlayerPrefs.SetInt("Current Animal", currentAnimal);
                PlayerPrefs.Save();

                if(ChangeAnimalCallback != null) { ChangeAnimalCallback(currentAnimal); }

                return true;
            }
            else
            if(animalData.Count > index && animalData[index].hasAnimal()) {
                currentAnimal = index;

                PlayerPrefs.SetInt("Current Animal", currentAnimal);
                PlayerPrefs.Save();
                
                if(ChangeAnimalCallback != null) { ChangeAnimalCallback(currentAnimal); }
            
                return true;
            }
        }
        return false;
    }
    /* End Animal */

    /* Stage */
    public int PrevStage {

        get {
            if(prevStage != -1) {
                int p = prevStage;
                prevStage = -1;
                return p;
            }
            return currentStage;
        }
    }
    
    private int prevStage = -1;

    public int GetStageIndex() {
        return currentStage;
    }

    public int GetLevelIndex() {
        return currentLevel;
    }



    public StageData GetStageData() {
        return GetStageData(currentStage);
    }

    public StageData GetStageData(int index) {
        if(index >= 0 && this.stageData != null) {
            
            if(this.stageData.Count - 1 < index) {
                index = this.stageData.Count - 1;
            }
            return this.stageData[index];
        }

        return null;
    }

    public StageData SetStageData(int level, int levelStatus) {
        return SetStageData(currentStage, level, levelStatus);
    }

    public StageData SetStageData(int index, int level, int levelStatus) {
        StageData data = null;
            
        if(this.stageData != null) {
            
            if(this.stageData.Count > index) {
                data = this.stageData[index];
                data.SetLevelStatus(level-1, levelStatus);
                int percentage = (int)((float)data.SetLevel(level, false) / (float)data.levelCount * 100f);

                // Achieve For Social
                SetAchieveStage((index+1), percentage);
            }

            SetSocialScore(GetScore());        
        }

        return data;
    }

    public void SetInfiniteScore(int score)
    {
        bestInfinite = MD5Value.Instance.GetInt("bestInfinite");
        if(score > bestInfinite) {
            bestInfinite = MD5Value.Instance.SetInt("bestInfinite", score);
            PlayerPrefs.SetString("bestInfinite", bestInfinite.ToString());
            PlayerPrefs.Save();

            SetSocialInfiniteScore(bestInfinite);
        }
    }

    public int LastStage() {
        int last = 1;

        if(this.stageData != null) {
            for(int i = 0; i < this.stageData.Count; i ++)
            {
                if(!this.stageData[i].isOpen())
                    break;

                last = i+1;
            }
        }

        return last;
    }

    public long GetScore() {

        if(this.stageData != null) {
            long scores = 0;

            for(int i = 0; i < this.stageData.Count; i ++) {
                if(this.stageData[i].level >= 0) {
                    scores += this.stageData[i].level * 5;
                }
            }

            return scores;
        }

        return 0;
    }

    public void ChangeStage(int stage) {
        currentStage = stage - 1;

        if(this.stageData[stage-1].isOpen())
        {
            PlayerPrefs.SetInt("Current Stage", currentStage);
            PlayerPrefs.Save();
        }

        if(ChangeStageCallback != null) {
            ChangeStageCallback(stage - 1);
        }
    }

    public void OpenStage(int stageIndex) {
        StageData data = this.GetStageData(stageIndex);
        
        if(data.level < 0) {
            data.SetLevel(0, false);
        }
        
        currentStage = stageIndex;
        
        PlayerPrefs.SetInt("Current Stage", currentStage);
        PlayerPrefs.Save();
    }

    public void OpenStage(int stageIndex, System.Action callback) {

        if(this.isNoADs) {
            OpenStage(stageIndex);
            if(callback != null) callback();
            if(OpenStageCallback != null) OpenStageCallback(stageIndex + 1);
        } else {
            
            PauseSound();
            ShowADs(2, delegate(bool resultCode) {
                ResumeSound();

                OpenStage(stageIndex);
                if(callback != null) {
                    callback();
                }

                if(OpenStageCallback != null)
                    OpenStageCallback(stageIndex + 1);
            });
        }
    }

    public void SetStage(int stageIndex) {
        prevStage = stageIndex;

        StageData data = this.GetStageData(stageIndex);
        isOpenStage = true;
        if(IsNoADs && data.level < 0) {
            data.SetLevel(0, false);
        }
    }

    public void ClearMemory()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    /* End Stage */

    public void PlayGame() {

        if(isLoadLevel) return;

        PlayerPrefs.SetInt("Current Stage", currentStage);
        PlayerPrefs.Save();

        if(this.sceneManager != null) {
            sceneManager.Move(GameSceneName);
        } else {
            StartCoroutine("LoadLevel", GameSceneName);
        }
    }

    public void InfiniteGame() {
        if(this.sceneManager != null) {
            sceneManager.Move(InfiniteSceneName);
        } else {
            StartCoroutine("LoadLevel", InfiniteSceneName);
        }
    }

    public void MoveTitle() {
        if(isLoadLevel) return;

        if(this.sceneManager != null) {
            sceneManager.Move(TitleSceneName);
        } else {
            StartCoroutine("LoadLevel", TitleSceneName);
        }
    }

    public void ReloadScene() {

        if(isLoadLevel) return;

        if(this.sceneManager != null) {
            sceneManager.Move(Application.loadedLevelName);
        } else {
            StartCoroutine("LoadLevel", Application.loadedLevelName);
        }
    }

    System.Collections.IEnumerator LoadLevel(string sceneName) { 

        if(!isLoadLevel) {
            this.isLoadLevel = true;

            ShowProgress(0f);
            ClearMemory();
            AsyncOperation levelAsync = Application.LoadLevelAsync(sceneName);  
            while (!levelAsync.isDone)  
            {  
                yield return null;  
            }
            HideProgress();

            this.isLoadLevel = false;
        }
    }

    public void ShowADs(int type, System.Action<bool> callback) {
        AdsManager.Instance.ShowVideo(callback);
    }

    public void ShowInterstitialAD(System.Action<bool> callback)
    {
        AdsManager.Instance.ShowInterstitial(callback);
    }


    public void SocialAuthenticate(System.Action<bool> callback = null) {
        Social.localUser.Authenticate(callback);
    }

    public void ShowLeaderboard() {
        if(Social.localUser.authenticated) {
            Social.ShowLeaderboardUI();
        } else {
            
            ShowProgress();
            this.SocialAuthenticate(delegate(bool success) {
                HideProgress();
                if(success)
                {
                    if(!isRestoreStage) {
                        StartCoroutine("RestoreStage");
                    }
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }

    public void ShowAchievement() {
        if(Social.localUser.authenticated) {
            Social.ShowAchievementsUI();
        } else {
            
            ShowProgress();
            this.SocialAuthenticate(delegate(bool success) {
                HideProgress();
                if(success) 
                {
                    if(!isRestoreStage) {
                        StartCoroutine("RestoreStage");
                    }
                    Social.ShowAchievementsUI();
                }
            });
        }
    }


    public void SetSocialScore(long score) {
        string key = string.Empty;
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            key = "com.miveno.cliffyjump.leaderboard.stars";
        } else {
            key = "CgkI_LHy5dwEEAIQDw";
        }

        if(Social.localUser.authenticated) {
            Social.ReportScore(score, key, delegate(bool _success) {
                if(_success) Debug.Log("Reported score successfully");
                else Debug.Log("Failed to report score");
            });
        }
    }

    public void SetSocialInfiniteScore(long score) {
        string key = string.Empty;
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            key = "com.miveno.cliffyjump.leaderboard.score.infinity";
        } else {
            key = "CgkI_LHy5dwEEAIQEw";
        }

        if(string.IsNullOrEmpty(key)) return;

        if(Social.localUser.authenticated) {
            Social.ReportScore(score, key, delegate(bool _success) {
                if(_success) Debug.Log("Reported score successfully");
                else Debug.Log("Failed to report score");
            });
        }
    }

    public void SetAchieveStage(int stage, int percentage) {

        if(percentage < 0) return;

        string key = string.Empty;
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            key = string.Format("com.miveno.cliffyjump.achievement.stage{0}", stage);
        } else {
            key = GetStageAchievementGoogle(stage);
        }

        if(Social.localUser.authenticated) {
            Social.ReportProgress(key, percentage, delegate(bool _success) {
                if(_success) Debug.Log("Reported score successfully");
                else Debug.Log("Failed to report score");
            });
        }
    }

    public string GetStageAchievementGoogle(int stage) {
        string result = string.Empty;

        switch(stage){
            case 1: result = "CgkI_LHy5dwEEAIQAQ"; break;
            case 2: result = "CgkI_LHy5dwEEAIQAg"; break;
            case 3: result = "CgkI_LHy5dwEEAIQAw"; break;
            case 4: result = "CgkI_LHy5dwEEAIQBA"; break;
            case 5: result = "CgkI_LHy5dwEEAIQBQ"; break;
            case 6: result = "CgkI_LHy5dwEEAIQBg"; break;
            case 7: result = "CgkI_LHy5dwEEAIQBw"; break;
            case 8: result = "CgkI_LHy5dwEEAIQCA"; break;
            case 9: result = "CgkI_LHy5dwEEAIQCQ"; break;
            case 10: result = "CgkI_LHy5dwEEAIQCg"; break;
            case 11: result = "CgkI_LHy5dwEEAIQCw"; break;
            case 12: result = "CgkI_LHy5dwEEAIQDA"; break;
            case 13: result = "CgkI_LHy5dwEEAIQDg"; break;
            case 14: result = "CgkI_LHy5dwEEAIQEA"; break;
            case 15: result = "CgkI_LHy5dwEEAIQEQ"; break;
            case 16: result = "CgkI_LHy5dwEEAIQEg"; break;
            case 17: result = "CgkI_LHy5dwEEAIQFA"; break;
            default: result = string.Empty; break;
        }

        return result;
    }

    public void GooglePlayLogout()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        }
    }

    // Cloud
    private bool mSaving;
    private Texture2D mScreenImage;

    public void CaptureScreenshot()
    {
        mScreenImage = new Texture2D(Screen.width, Screen.height);
        mScreenImage.ReadPixels(new Rect(0,0, Screen.width, Screen.height), 0, 0);
        mScreenImage.Apply();
        Debug.Log("Captured screen: " + mScreenImage);
    }

    public void LoadFromCloud()
    {
        ShowProgress();
        if (Social.localUser.authenticated)
        {
            this.DoFetchAll(delegate() {

                ShowProgress();
                Debug.Log("Loading game progress from the cloud.");
                mSaving = false;
                ((PlayGamesPlatform) Social.Active).SavedGame.ShowSelectSavedGameUI(
                    "Select saved game to load", 1 /* maxDisplayed */,
                    false, /* Disable Create New */
                    false, SavedGameSelected);
            });

        } else {
            this.SocialAuthenticate(delegate(bool isSuccess) {
                if(isSuccess) {
                    LoadFromCloud();
                } else {
                    HideProgress();
                }
            });
        }
    }

    public void SaveToCloud(string filename)
    {
        ShowProgress();
        if (Social.localUser.authenticated)
        {
            Debug.Log("Saving progress to the cloud...");
            mSaving = true;
            if (filename == null)
            {
                ((PlayGamesPlatform) Social.Active).SavedGame.ShowSelectSavedGameUI(
                    "Save game progress", 1 /* maxDisplayed */,
                    true, /* Allow Create New */
                    true, /* Enable Delete */
                    SavedGameSelected);
            }
            else
            {
                ((PlayGamesPlatform) Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
                    filename, DataSource.ReadCacheOrNetwork,
                    ConflictResolutionStrategy.UseOriginal, SavedGameOpened);
            }

        } else {
            this.SocialAuthenticate(delegate(bool isSuccess) {
                if(isSuccess) {
                    SaveToCloud(filename);
                } else {
                    HideProgress();
                }
            });
        }        
    }

    public void SavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
    {
        if (status == SelectUIStatus.SavedGameSelected)
        {
            string filename = game.Filename;
            Debug.Log("opening saved game:  " + game);
            if (mSaving)
            {
                if (filename == null || filename.Length == 0)
                {
                    filename = "save" + DateTime.Now.ToBinary();
                }
            }

            ((PlayGamesPlatform) Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
                filename, DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
        }
        else
        {
            Debug.LogWarning("Error selecting save game: " + status);
            HideProgress();
        }
    }

    public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            if (mSaving)
            {
                if (mScreenImage == null)
                {
                    CaptureScreenshot();
                }

                byte[] pngData = mScreenImage != null ? 
                    mScreenImage.EncodeToPNG() : null;
                
                Debug.Log("Saving to " + game);

                SaveData saveData = new SaveData();
                saveData.SetData(currentStage, currentAnimal, GetCoin() ,animalData.ToArray(), stageData.ToArray());

                byte[] data = saveData.GetBytes();
                var builder = new SavedGameMetadataUpdate.Builder();
                if (pngData != null)
                {
                    Debug.Log("Save image of len " + pngData.Length);
                    builder = builder.WithUpdatedPngCoverImage(pngData);
                }
                else
                {
                    Debug.Log("No image avail");
                }
                SavedGameMetadataUpdate updatedMetadata = builder.Build();
                ((PlayGamesPlatform) Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, 
                    data, SavedGameWritten);

            }
            else
            {
                ((PlayGamesPlatform) Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
        else
        {
            Debug.LogWarning("Error opening game: " + status);
            HideProgress();
        }
    }

    public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("SaveGameLoaded, success=" + status);

            SaveData load = new SaveData();
            load = load.GetData(data);

            currentAnimal = load.currentAnimal;
            currentStage = load.currentStage;
            MD5Value.Instance.SetInt("gold", load.currentCoin);
            PlayerPrefs.SetInt("My Golds", load.currentCoin);
            PlayerPrefs.SetInt("Current Animal", currentAnimal);

            foreach(AnimalData animal in animalData) {
                if(load.animals.ContainsKey(animal.name)) {
                    animal.status = load.animals[animal.name];
                    animal.ResetStatus(animal.status);
                } else {
                    animal.ResetStatus(0);
                }
            }

            string key = string.Empty;

            foreach(StageData stage in stageData) {
                
                if(load.stages.ContainsKey(stage.name)) {
                    stage.SetLevel(load.stages[stage.name], true);
                    if(load.levels != null) {

                        if(load.levels[stage.name] != null && load.levels[stage.name].Count > 0) {
                            for(int j = 0; j < stage.LevelStatus.Length; j++) {
                                key = string.Format("level_{0}", j);
                                stage.SetLevelStatus(j, load.levels[stage.name][key], true);
                            }
                        }

                        if(load.stagesReward != null && load.stagesReward.Count > 0)
                        {
                            stage.SetReward(load.stagesReward[stage.name]);
                        }
                    }
                } else {
                    stage.ResetLevel();
                }
            }

            for( int i = 1; i < stageData.Count; i ++) {
                if(i - 1 < 0) continue;

                if(stageData[i-1].isClear() && !stageData[i].isOpen()){
                   stageData[i].SetLevel(0, false);
                }
            }

            TitleManager.isShowMap = false;

            MoveTitle();

        } else {
            Debug.LogWarning("Error reading game: " + status);
        }

        HideProgress();
    }

    public void SavedGameWritten(SavedGameRequestStatus status,
                                 ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("Game " + game.Description + " written");
        }
        else
        {
            Debug.LogWarning("Error saving game: " + status);
        }

        HideProgress();
    }

    internal void DoFetchAll(System.Action callback = null)
    {
        PlayGamesPlatform.Instance.SavedGame.FetchAllSavedGames(DataSource.ReadNetworkOnly,
            delegate (SavedGameRequestStatus status, List<ISavedGameMetadata> savedGames) {
                if (status == SavedGameRequestStatus.Success) {

                    
                }

                if(callback != null) {
                    callback();
                }
            }
        );
    }

    public void ShadowSetting(bool state) {
        if(ShadowCallback != null) {
            ShadowCallback(state);
        }
    }

    public void RestoreAnimal() {
        if(this.iapManager != null) {
            ShowProgress();
            this.iapManager.RestoreProducts();
        }
    }


    public void RestoreAnimalResult(string[] nonSku, string[] consumeSku) {
        if(nonSku != null) {
            string animalName = "CUTERUN3D.DOG";

            if(Application.platform == RuntimePlatform.Android) {
                animalName = animalName.ToLower();
            }

            for(int i = 0; i < nonSku.Length; i ++) {
                if(nonSku[i].Contains(animalName)) {

                    AnimalData animal = this.animalData.Find(delegate(AnimalData a){ return a.iapSKU != null && a.iapSKU.getSKU().Equals(nonSku[i]); });
                    if(animal != null) {
                        animal.BuyAnimal();
                    }

                } else if(!string.IsNullOrEmpty(NoADsSKU.getSKU()) && nonSku[i].Contains(NoADsSKU.getSKU())) {
                    SetNoADs();

                    if(RestoreADsCallback != null) {
                        RestoreADsCallback();
                    }
                }
            }
        }

        if(consumeSku != null && consumeSku.Length > 0) {
            iapManager.completeIAPCallback -= RestoreGoldResult;
            iapManager.completeIAPCallback += RestoreGoldResult;

            this.iapManager.ConsumeProducts(consumeSku);
        }

        HideProgress();
    }

    public void RestoreGoldResult(string sku) {

        BuyGoldData data = goldData.Find(delegate(BuyGoldData a){ return a.iapSKU.getSKU().Equals(sku); });
        if(data != null)
        {
            AddCoin(data.value);
        }
    }


    //구글 애널리틱스
    public void AnalyticsLogItem(string productName, string sku)
    {
        GoogleAnalyticsV4 ga = GoogleAnalyticsV4.getInstance();
        if(ga != null)
        {
            string date = System.DateTime.UtcNow.ToString("ddMMyyhhmmss");

            ga.LogTransaction(new TransactionHitBuilder()
            .SetTransactionID(date)
            .SetAffiliation("In-App"));

            ga.LogItem(new ItemHitBuilder()
            .SetTransactionID(date)
            .SetName(productName)
            .SetSKU(sku));
        }
    }

    //UI
    public void ShowProgress(float cancelTime = 0f, System.Action cancel = null)
    {
        if(specialUI != null)
            specialUI.ShowProgress(cancelTime, cancel);
    }

    public void HideProgress()
    {
        if(specialUI != null)
            specialUI.HideProgress();
    }

    public void ShowTest()
    {
        if(isTest && specialUI != null)
            specialUI.ShowTest();
    }

    public void HideTest()
    {
        if(isTest && specialUI != null)
            specialUI.HideTest();
    }

    private void WriteLog(string text)
    {
        if(specialUI != null)
            specialUI.AddLog(text);
    }
    //End UI

    public void ResetStage() {
        currentStage = 0;
        PlayerPrefs.SetInt("Current Stage", currentStage);
        PlayerPrefs.Save();

        if(this.stageData != null) {
            for(int i = 0; i < this.stageData.Count; i++) {
                this.stageData[i].ResetLevel();
                if(i == 0 && this.stageData[i].level < 0)
                {
                    this.stageData[i].SetLevel(0, false);
                }
            }
        }
        
        if(ResetCallback != null) ResetCallback();
    }

    public void ResetAnimal() {
        currentAnimal = 0;
        PlayerPrefs.SetInt("Current Animal", currentAnimal);
        PlayerPrefs.Save();

        if(this.animalData != null) {

            for(int i = 0; i < this.animalData.Count; i++) {
                if(i == 0) {
                    animalData[i].ResetStatus(1);
                    animalData[i].Init(1);
                } else {
                    animalData[i].ResetStatus(0);
                    animalData[i].Init(0);
                }
            }
        }
        
        if(ResetCallback != null) ResetCallback();
    }

    public void ClearALL() {
        if(this.stageData != null) {
            for(int i = 0; i < this.stageData.Count; i++) {
                this.stageData[i].SetLevel(this.stageData[i].levelCount);
            }
        }
        
        if(ResetCallback != null) ResetCallback();
    }

    public void ClearStage(int stage) {
        stageData[stage].SetLevel(stageData[stage].levelCount);
        if(ResetCallback != null) ResetCallback();
    }

    public void OnApplicationPause(bool pause) {
        GoogleAnalyticsV4 ga = GoogleAnalyticsV4.getInstance();

        if(!pause) {
            ClearBadgeNumber();
            if(ga != null)
                ga.StartSession();
        } else {
            if(ga != null)
                ga.StopSession();
        }
    }

    public void OnApplicationQuit()
    {
        GoogleAnalyticsV4 ga = GoogleAnalyticsV4.getInstance();
        if(ga != null)
            ga.StopSession();
    }

    public void ClearBadgeNumber()
    {
    }

    public static void PlaySound(AudioClip clip, float volume)
    {
        if(GameManager.instance != null)
        {
            if(GameManager.instance.audioSource == null) {
                GameManager.instance.audioSource = GameManager.instance.gameObject.AddComponent<AudioSource>();
            }

            if(GameManager.instance.audioSource.clip != null)
            {
                if(GameManager.instance.audioSource.clip.Equals(clip))
                {
                    return;
                }
                else
                {
                    Debug.Log("Change Audio");
                }
            }

            GameManager.instance.audioSource.Stop();
            GameManager.instance.audioSource.volume = volume;
            GameManager.instance.audioSource.clip = clip;
            GameManager.instance.audioSource.loop = true;
            GameManager.instance.audioSource.Play();
        }
    }

    public static void PauseSound()
    {
        if(GameManager.instance != null)
        {
            if(GameManager.instance.audioSource == null) {
                GameManager.instance.audioSource = GameManager.instance.gameObject.AddComponent<AudioSource>();
            }

            GameManager.instance.audioSource.Pause();
        }
    }

    public static void ResumeSound()
    {
        if(GameManager.instance != null)
        {
            if(GameManager.instance.audioSource == null) {
                GameManager.instance.audioSource = GameManager.instance.gameObject.AddComponent<AudioSource>();
            }
            if(!GameManager.instance.audioSource.isPlaying)
                GameManager.instance.audioSource.Play();
        }
    }
}
