/*
 * Shows a stage number and hands the player's answer to one callback. Show stores the callback,
 * writes the text and activates the object. Change and Keep pass true or false through Close,
 * which then deactivates it. IsEnable is true from OnEnable to OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Offers the new hidden stage after a free gift: Change moves to it, Keep stays on the current one.
/// </summary>
public class TimeRefreshUI : MonoBehaviour
{
    public Text stageText = null;
    public string stageFormat = "{0}";

    public bool IsEnable { get; private set; }

    private Action<bool> closeCallback = null;

    private void OnEnable()
    {
        this.IsEnable = true;
    }

    private void OnDisable()
    {
        this.IsEnable = false;
    }

    public void Show(int stage, Action<bool> callback)
    {
        this.closeCallback = callback;
        if (this.stageText != null)
        {
            // Shown one-based: stage 4 with the format "{0}" reads "5".
            this.stageText.text = String.Format(this.stageFormat, stage + 1);
        }
        this.gameObject.SetActive(true);
    }

    public void Change()
    {
        this.Close(true);
    }

    public void Keep()
    {
        this.Close(false);
    }

    private void Close(bool isChange)
    {
        Action<bool> callback = this.closeCallback;
        // The callback is cleared before the call, so a second Close invokes nothing.
        this.closeCallback = null;
        if (callback != null)
        {
            callback(isChange);
        }
        this.gameObject.SetActive(false);
    }
}
