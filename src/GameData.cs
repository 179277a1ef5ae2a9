using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;

/// <summary>
/// A stage: level is -1 while locked, 0 when open, N when N levels are cleared. LevelStatus holds
/// one int per level (0 until a clear records more). All is kept in PlayerPrefs under keys made
/// from the name.
/// </summary>
[Serializable]
public class StageData
{
    public string name;
    public int levelCount;
    public int level = -1;
    public int reward;
    public int[] LevelStatus;

    private string Key(string field)
    {
        return "Stage " + name + " " + field;
    }

    public void Init()
    {
        level = PlayerPrefs.GetInt(Key("Level"), -1);
        reward = PlayerPrefs.GetInt(Key("Reward"), 0);

        string[] saved = PlayerPrefs.GetString(Key("Status"), string.Empty).Split(',');
        LevelStatus = new int[levelCount];
        for (int i = 0; i < levelCount; i++)
        {
            if (i < saved.Length)
                int.TryParse(saved[i], out LevelStatus[i]);
        }
    }

    private void Save()
    {
        PlayerPrefs.SetInt(Key("Level"), level);
        PlayerPrefs.SetString(Key("Status"), string.Join(",", LevelStatus));
        PlayerPrefs.SetInt(Key("Reward"), reward);
        PlayerPrefs.Save();
    }

    /// <summary>Only raises the level unless forced; returns the level held.</summary>
    public int SetLevel(int level, bool force = false)
    {
        if (force || level > this.level)
        {
            this.level = level;
            Save();
        }
        return this.level;
    }

    /// <summary>Only raises the status unless forced; returns the status held.</summary>
    public int SetLevelStatus(int index, int status, bool force = false)
    {
        if (force || status > LevelStatus[index])
        {
            LevelStatus[index] = status;
            Save();
        }
        return LevelStatus[index];
    }

    public void ResetLevel()
    {
        level = -1;
        reward = 0;
        LevelStatus = new int[levelCount];
        Save();
    }

    public void SetReward(int reward)
    {
        this.reward = reward;
        Save();
    }

    public bool isOpen()
    {
        return level >= 0;
    }

    public bool isClear()
    {
        return level >= levelCount;
    }

    /// <summary>Below 0 while locked.</summary>
    public int GetPercentage()
    {
        return level * 100 / levelCount;
    }
}

/// <summary>
/// A playable animal: status > 0 when owned, kept in PlayerPrefs under "Animal " + name.
/// </summary>
[Serializable]
public class AnimalData
{
    public string name;
    public string nameCode;
    public Sprite icon;
    public GameObject prefab;
    public SKU iapSKU = new SKU();
    public int status;

    public void Init(int defaultStatus)
    {
        status = PlayerPrefs.GetInt("Animal " + name, defaultStatus);
    }

    public void ResetStatus(int status)
    {
        this.status = status;
        PlayerPrefs.SetInt("Animal " + name, status);
        PlayerPrefs.Save();
    }

    public void BuyAnimal()
    {
        ResetStatus(1);
    }

    public bool hasAnimal()
    {
        return status > 0;
    }
}

[Serializable]
public class BuyGoldData
{
    public SKU iapSKU = new SKU();
    public int value;
}

/// <summary>A product id in each store.</summary>
[Serializable]
public class SKU
{
    public string apple = string.Empty;
    public string google = string.Empty;

    public string getSKU()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? apple : google;
    }
}

public enum ItemType
{
    Coin,
    Animal,
}

/// <summary>
/// The cloud save: progress as LitJson JSON in UTF-8. levels maps a stage name to "level_N" to that
/// level's status.
/// </summary>
public class SaveData
{
    public int currentStage;
    public int currentAnimal;
    public int currentCoin;
    public Dictionary<string, int> animals;
    public Dictionary<string, int> stages;
    public Dictionary<string, Dictionary<string, int>> levels;
    public Dictionary<string, int> stagesReward;

    public void SetData(int stage, int animal, int coin, AnimalData[] animalData, StageData[] stageData)
    {
        currentStage = stage;
        currentAnimal = animal;
        currentCoin = coin;

        animals = new Dictionary<string, int>();
        foreach (AnimalData data in animalData)
            animals[data.name] = data.status;

        stages = new Dictionary<string, int>();
        levels = new Dictionary<string, Dictionary<string, int>>();
        stagesReward = new Dictionary<string, int>();
        foreach (StageData data in stageData)
        {
            stages[data.name] = data.level;
            stagesReward[data.name] = data.reward;

            Dictionary<string, int> status = new Dictionary<string, int>();
            for (int i = 0; i < data.LevelStatus.Length; i++)
                status[string.Format("level_{0}", i)] = data.LevelStatus[i];
            levels[data.name] = status;
        }
    }

    public byte[] GetBytes()
    {
        return Encoding.UTF8.GetBytes(JsonMapper.ToJson(this));
    }

    public SaveData GetData(byte[] data)
    {
        return JsonMapper.ToObject<SaveData>(Encoding.UTF8.GetString(data));
    }
}
