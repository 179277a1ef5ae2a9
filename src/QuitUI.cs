using UnityEngine;
using System;

/// <summary>
/// The quit prompt, with the quit banner shown while it is open. It sits on an active object and
/// shows its panel, so Instance is set even while the prompt is hidden.
/// </summary>
public class QuitUI : MonoBehaviour
{
    public static QuitUI Instance { get; private set; }

    public GameObject panel = null;

    public bool IsEnable { get; private set; }

    private Action closeCallback = null;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        // Closed after every Update of this frame, so the title still sees the prompt open and
        // does not take the same back key as a new quit request.
        if (this.IsEnable && Input.GetKeyDown(KeyCode.Escape))
        {
            Invoke("Cancel", 0f);
        }
    }

    public void Show(Action closed)
    {
        this.closeCallback = closed;
        this.IsEnable = true;
        this.Panel().SetActive(true);
        if (AdsRandomBanner.Instance != null)
        {
            AdsRandomBanner.Instance.ShowQuitBanner();
        }
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Cancel()
    {
        if (!this.IsEnable)
            return;
        this.IsEnable = false;

        if (AdsRandomBanner.Instance != null)
        {
            AdsRandomBanner.Instance.HideQuitBanner();
        }
        this.Panel().SetActive(false);

        if (this.closeCallback != null)
        {
            this.closeCallback();
            this.closeCallback = null;
        }
    }

    private GameObject Panel()
    {
        return (this.panel != null) ? this.panel : this.gameObject;
    }
}
