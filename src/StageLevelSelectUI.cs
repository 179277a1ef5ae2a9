using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The level map of one stage. Cleared levels and the next one are playable; the others are
/// shown locked. Each level button is wired to SelectLevel with its index.
/// </summary>
public class StageLevelSelectUI : MonoBehaviour
{
    public Text titleText = null;
    public string titleFormat = "STAGE {0}";
    public Button[] levelButtons = null;
    public Text[] levelTexts = null;
    public string levelFormat = "{0}";
    public string clearFormat = "{0} *{1}";
    public string lockedText = "LOCK";

    public bool IsEnable { get; private set; }

    private bool isAction = false;
    private Action closeCallback = null;
    private StageData stage = null;

    private void OnEnable()
    {
        this.IsEnable = true;
    }

    private void OnDisable()
    {
        this.IsEnable = false;
    }

    private void Update()
    {
        // Closed after every Update of this frame, so the title does not take the same back key.
        if (this.IsEnable && Input.GetKeyDown(KeyCode.Escape))
        {
            Invoke("Close", 0f);
        }
    }

    public void Show(int stageIndex, Action closed)
    {
        this.isAction = false;
        this.closeCallback = closed;
        this.stage = GameManager.Instance.GetStageData(stageIndex);

        if (this.titleText != null)
        {
            this.titleText.text = String.Format(this.titleFormat, stageIndex + 1);
        }

        for (int i = 0; this.levelButtons != null && i < this.levelButtons.Length; i++)
        {
            bool inStage = i < this.stage.levelCount;
            this.levelButtons[i].gameObject.SetActive(inStage);
            if (!inStage)
                continue;

            this.levelButtons[i].interactable = this.IsPlayable(i);
            if (this.levelTexts != null && i < this.levelTexts.Length)
            {
                // level counts the cleared levels, so index level is the next one to play.
                if (i < this.stage.level)
                    this.levelTexts[i].text = String.Format(this.clearFormat, i + 1, this.stage.LevelStatus[i]);
                else if (i == this.stage.level)
                    this.levelTexts[i].text = String.Format(this.levelFormat, i + 1);
                else
                    this.levelTexts[i].text = this.lockedText;
            }
        }

        this.gameObject.SetActive(true);
    }

    public void SelectLevel(int level)
    {
        if (!this.IsEnable || !this.IsPlayable(level))
            return;

        GameManager.Instance.currentLevel = level;
        GameManager.Instance.PlayGame();
    }

    public void Close()
    {
        if (this.isAction)
            return;
        this.isAction = true;

        if (this.closeCallback != null)
        {
            this.closeCallback();
            this.closeCallback = null;
        }
        this.gameObject.SetActive(false);
    }

    private bool IsPlayable(int level)
    {
        return this.stage != null && level >= 0 && level < this.stage.levelCount && level <= this.stage.level;
    }
}
