using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Shows the stage the GameManager marked with SetStage. While it is locked, Open unlocks it
/// (after a video ad unless ads are removed).
/// </summary>
public class OpenStageUI : MonoBehaviour
{
    public Text stageText = null;
    public string stageFormat = "{0}";
    public Button openButton = null;

    public bool IsEnable { get; private set; }

    private bool isAction = false;
    private Action closeCallback = null;
    private int stage = 0;

    private void OnEnable()
    {
        this.IsEnable = true;
    }

    private void OnDisable()
    {
        this.IsEnable = false;
    }

    public void Show(int value, Action closed)
    {
        this.isAction = false;
        this.closeCallback = closed;
        // PrevStage hands out the marked stage once, then falls back to the current stage.
        this.stage = GameManager.Instance.PrevStage;

        if (this.stageText != null)
        {
            this.stageText.text = String.Format(this.stageFormat, this.stage + 1);
        }
        this.Refresh();
        this.gameObject.SetActive(true);
    }

    public void Open()
    {
        if (GameManager.Instance.GetStageData(this.stage).isOpen())
            return;

        GameManager.Instance.OpenStage(this.stage, this.Refresh);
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

    private void Refresh()
    {
        if (this.openButton != null)
        {
            this.openButton.gameObject.SetActive(!GameManager.Instance.GetStageData(this.stage).isOpen());
        }
    }
}
