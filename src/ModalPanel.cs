/*
 * Shows a localized question with up to two buttons, runs the chosen button's action, then hides
 * the panel and runs the close action. NewChoice fills the texts and stores the details. The
 * button listeners are wired on the first call and route clicks through Choose, which ignores them
 * unless a question is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

/// <summary>
/// The shared two-button question panel. It lives under the GameManager and is hidden between
/// questions, so Instance keeps the reference taken in Awake.
/// </summary>
public class ModalPanel : MonoBehaviour
{
    public Text question = null;
    public Button button1 = null;
    public Button button2 = null;
    public Text button1Text = null;
    public Text button2Text = null;
    public GameObject modalPanelObject = null;

    public bool isModalView { get; private set; }

    private static ModalPanel modalPanel = null;
    private ModalPanelDetails details = null;
    private UnityAction closeAction = null;
    private bool isWired = false;

    public static ModalPanel Instance()
    {
        // Falls back to a scene search when Awake has not run yet, or when the stored panel was
        // destroyed, since Unity's object check treats a destroyed panel as missing.
        if (!modalPanel)
        {
            modalPanel = FindObjectOfType<ModalPanel>();
        }
        return modalPanel;
    }

    private void Awake()
    {
        modalPanel = this;
    }

    /// <summary>
    /// args formats the localized question; callers pass null when it has no placeholder.
    /// </summary>
    public void NewChoice(ModalPanelDetails details, UnityAction closeAction, params object[] args)
    {
        this.details = details;
        this.closeAction = closeAction;

        // Listeners are added once and read the current details, so each question keeps its own
        // actions.
        if (!this.isWired)
        {
            this.isWired = true;
            if (this.button1 != null)
                this.button1.onClick.AddListener(() => this.Choose(this.details.button1Details));
            if (this.button2 != null)
                this.button2.onClick.AddListener(() => this.Choose(this.details.button2Details));
        }

        string text = Localization.Instance.Get(details.question);
        if (this.question != null)
        {
            // Formats only when args has items, so a question whose text holds braces shows as is
            // when no args are passed.
            this.question.text = (args != null && args.Length > 0) ? String.Format(text, args) : text;
        }
        this.SetButton(this.button1, this.button1Text, details.button1Details);
        this.SetButton(this.button2, this.button2Text, details.button2Details);

        this.isModalView = true;
        this.Panel().SetActive(true);
    }

    private void ClosePanel()
    {
        this.isModalView = false;
        this.Panel().SetActive(false);
    }

    private GameObject Panel()
    {
        return (this.modalPanelObject != null) ? this.modalPanelObject : this.gameObject;
    }

    private void SetButton(Button button, Text text, EventButtonDetails detail)
    {
        if (button == null)
            return;

        // A button with no details or an empty title is hidden instead of keeping an old label.
        bool hasTitle = detail != null && !String.IsNullOrEmpty(detail.buttonTitle);
        if (hasTitle && text != null)
        {
            text.text = Localization.Instance.Get(detail.buttonTitle);
        }
        button.gameObject.SetActive(hasTitle);
    }

    private void Choose(EventButtonDetails detail)
    {
        // Ignores clicks once ClosePanel has run, until the next NewChoice shows a question.
        if (!this.isModalView)
            return;

        if (detail != null && detail.action != null)
        {
            detail.action();
        }
        this.ClosePanel();

        // closeAction is cleared before it runs, so a close action that calls NewChoice keeps the
        // new close action it sets.
        UnityAction close = this.closeAction;
        this.closeAction = null;
        if (close != null)
        {
            close();
        }
    }
}

[Serializable]
public class ModalPanelDetails
{
    public string question;
    public EventButtonDetails button1Details = new EventButtonDetails();
    public EventButtonDetails button2Details = new EventButtonDetails();
}

[Serializable]
public class EventButtonDetails
{
    public string buttonTitle;
    public UnityAction action;
}
