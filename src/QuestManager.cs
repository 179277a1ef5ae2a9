using UnityEngine;
using System;

/// <summary>
/// The title's quest: clear the hidden level of the hidden stage that the GameManager saved, or
/// none while no hidden stage is set.
/// </summary>
public class QuestManager : MonoBehaviour
{
    public static QuestManager Instance { get; private set; }

    public string questFormat = "Clear level {1} of stage {0}";
    public string noQuestText = "No quest";

    public int QuestStage { get; private set; }
    public int QuestLevel { get; private set; }

    private void Awake()
    {
        Instance = this;
        this.UpdateQuest();
    }

    public void UpdateQuest()
    {
        this.QuestStage = PlayerPrefs.GetInt("Hidden Stage", -1);
        this.QuestLevel = PlayerPrefs.GetInt("Hidden Level", 0);
    }

    public bool HasQuest()
    {
        return this.QuestStage >= 0;
    }

    /// <summary>
    /// Stage and level are shown counted from 1.
    /// </summary>
    public string GetQuestText()
    {
        if (!this.HasQuest())
            return Localization.Instance.Get(this.noQuestText);

        return String.Format(Localization.Instance.Get(this.questFormat), this.QuestStage + 1, this.QuestLevel + 1);
    }
}
