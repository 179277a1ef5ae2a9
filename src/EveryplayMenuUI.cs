/*
 * A menu for Everyplay recording: toggle recording, start or stop the face camera preview, open
 * Everyplay, share the last recording and set the auto-record preference. Show brings the record
 * icon, face-cam button, share button and auto-record toggle into line with the current state.
 * While the menu is enabled, recording events keep these widgets in sync. Close runs the callback
 * once and hides the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EveryplayMenuUI : MonoBehaviour
{
    public Button faceCamButton = null;

    public Button shareButton = null;

    public Toggle autoRecordToggle = null;

    public Image recordImage = null;

    public Sprite recordSprite = null;

    public Sprite stopSprite = null;

    /// <summary>
    /// Static, so it is shared by all menus. It is set after the first recording stops and never
    /// cleared in this class, which keeps the share button visible from then on.
    /// </summary>
    public static bool wasRecord = false;

    public bool IsEnable { get; private set; }

    private bool isAction = false;
    private Action closeCallback = null;
    private bool isFaceCam;
    private bool isAutoRecord = false;
    /// <summary>
    /// The recording state this menu last saw. Show compares it with Everyplay to catch a stop that
    /// happened while the menu was closed.
    /// </summary>
    private bool isRecording = false;

    private void OnEnable()
    {
        this.IsEnable = true;
        // The event handlers are attached only while the menu is enabled and removed in OnDisable.
        Everyplay.RecordingStarted += this.HandleRecordingStarted;
        Everyplay.RecordingStopped += this.HandleRecordingStopped;
    }

    private void OnDisable()
    {
        this.IsEnable = false;
        Everyplay.RecordingStarted -= this.HandleRecordingStarted;
        Everyplay.RecordingStopped -= this.HandleRecordingStopped;
    }

    private void Update()
    {
        // Escape closes the menu only while it is enabled, and Close ignores repeats until the
        // next Show.
        if (this.IsEnable && Input.GetKeyDown(KeyCode.Escape))
        {
            this.Close();
        }
    }

    /// <summary>
    /// A recording seen running that has stopped while the menu was closed is handled here, since
    /// HandleRecordingStopped is hooked only while the menu is enabled.
    /// </summary>
    public void Show(Action callback = null)
    {
        this.isAction = false;
        this.closeCallback = callback;

        if (!Everyplay.IsRecording())
        {
            if (this.recordImage != null)
            {
                this.recordImage.sprite = this.recordSprite;
            }
            if (this.isRecording)
            {
                this.HandleRecordingStopped();
            }
        }
        else
        {
            // A running recording hides the face-cam button, the same as HandleRecordingStarted.
            this.isRecording = true;
            if (this.recordImage != null)
            {
                this.recordImage.sprite = this.stopSprite;
            }
            if (this.faceCamButton != null)
            {
                this.faceCamButton.interactable = false;
                this.faceCamButton.gameObject.SetActive(false);
            }
        }

        if (this.shareButton != null)
        {
            this.shareButton.gameObject.SetActive(wasRecord);
        }

        // The AutoRecord pref is 1 for on and anything else for off. It defaults to off.
        this.isAutoRecord = PlayerPrefs.GetInt("AutoRecord", 0) == 1;
        if (this.autoRecordToggle != null)
        {
            this.autoRecordToggle.isOn = this.isAutoRecord;
        }

        this.gameObject.SetActive(true);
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

    public void Record()
    {
        if (!Everyplay.IsRecording())
        {
            // The frame-rate target is set to 30 before each start.
            Everyplay.SetTargetFPS(30);
            Everyplay.StartRecording();
        }
        else
        {
            Everyplay.StopRecording();
        }
    }

    public void EveryplayShow()
    {
        Everyplay.Show();
    }

    public void FaceCam()
    {
        // Permission is requested when it is missing, but the session toggle below still runs in
        // the same call.
        if (!Everyplay.FaceCamIsRecordingPermissionGranted())
        {
            Everyplay.FaceCamRequestRecordingPermission();
        }

        // Toggles the face camera: a running session is hidden and stopped, and otherwise the
        // preview is configured and started.
        this.isFaceCam = Everyplay.FaceCamIsSessionRunning();
        if (this.isFaceCam)
        {
            Everyplay.FaceCamSetPreviewVisible(false);
            Everyplay.FaceCamStopSession();
        }
        else
        {
            Everyplay.FaceCamSetPreviewOrigin(Everyplay.FaceCamPreviewOrigin.BottomLeft);
            Everyplay.FaceCamSetPreviewScaleRetina(true);
            Everyplay.FaceCamSetPreviewBorderWidth(2);
            // Interface idiom 1 gets a 256-wide preview at (22,22), and idiom 0 gets 128 at
            // (12,12). Any other value keeps Everyplay's own size and position.
            if (Everyplay.GetUserInterfaceIdiom() == 1)
            {
                Everyplay.FaceCamSetPreviewSideWidth(256);
                Everyplay.FaceCamSetPreviewPositionX(22);
                Everyplay.FaceCamSetPreviewPositionY(22);
            }
            else if (Everyplay.GetUserInterfaceIdiom() == 0)
            {
                Everyplay.FaceCamSetPreviewSideWidth(128);
                Everyplay.FaceCamSetPreviewPositionX(12);
                Everyplay.FaceCamSetPreviewPositionY(12);
            }
            Everyplay.FaceCamSetPreviewVisible(true);
            Everyplay.FaceCamStartSession();
        }
    }

    public void Share()
    {
        Everyplay.ShowSharingModal();
    }

    public void AutoRecord(bool isAuto)
    {
        // Only the pref is saved. isAutoRecord is reloaded on the next Show, and no recording is
        // started here.
        PlayerPrefs.SetInt("AutoRecord", isAuto ? 1 : 0);
        PlayerPrefs.Save();
    }

    private void HandleRecordingStarted()
    {
        this.isRecording = true;
        if (this.recordImage != null)
        {
            this.recordImage.sprite = this.stopSprite;
        }

        if (this.faceCamButton != null)
        {
            this.faceCamButton.interactable = false;
            this.faceCamButton.gameObject.SetActive(false);
        }
    }

    private void HandleRecordingStopped()
    {
        this.isRecording = false;
        if (this.recordImage != null)
        {
            this.recordImage.sprite = this.recordSprite;
        }

        if (this.faceCamButton != null)
        {
            this.faceCamButton.interactable = true;
            this.faceCamButton.gameObject.SetActive(true);
        }

        // The static flag is set so that every menu shows the share button from now on.
        EveryplayMenuUI.wasRecord = true;

        if (this.shareButton != null)
        {
            this.shareButton.gameObject.SetActive(wasRecord);
        }
    }
}
