using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The GameManager's own overlay: the progress cover, the test panel and a log text.
/// </summary>
public class GameManagerUI : MonoBehaviour
{
    public GameObject progress = null;
    public GameObject testPanel = null;
    public Text logText = null;

    public bool IsProgress { get; private set; }

    private Action cancelCallback = null;

    /// <summary>
    /// With cancelTime above 0 the cover gives up after that long and runs cancel. Invoke keeps
    /// running while the cover is hidden, and HideProgress cancels it.
    /// </summary>
    public void ShowProgress(float cancelTime, Action cancel)
    {
        CancelInvoke("CancelProgress");
        this.cancelCallback = null;
        this.IsProgress = true;
        if (this.progress != null)
        {
            this.progress.SetActive(true);
        }

        if (cancelTime > 0f)
        {
            this.cancelCallback = cancel;
            Invoke("CancelProgress", cancelTime);
        }
    }

    public void HideProgress()
    {
        CancelInvoke("CancelProgress");
        this.cancelCallback = null;
        this.IsProgress = false;
        if (this.progress != null)
        {
            this.progress.SetActive(false);
        }
    }

    private void CancelProgress()
    {
        Action cancel = this.cancelCallback;
        this.HideProgress();
        if (cancel != null)
        {
            cancel();
        }
    }

    public void ShowTest()
    {
        if (this.testPanel != null)
        {
            this.testPanel.SetActive(true);
        }
    }

    public void HideTest()
    {
        if (this.testPanel != null)
        {
            this.testPanel.SetActive(false);
        }
    }

    public void AddLog(string text)
    {
        if (this.logText != null)
        {
            this.logText.text += text + "\n";
        }
    }
}
