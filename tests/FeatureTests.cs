using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class FeatureTests : GameTest
{
    // Ends with a recording stopped while the menu was closed: Show brings the face-cam button back
    // and, in a new session, the share button.
    [Fact]
    public void RecordingMenuStartsStopsSharesAndFaceCam()
    {
        Boot();
        EveryplayMenuUI rec = Object.FindObjectOfType<TitleManager>().everyplayUI;
        GameObject icon = Object.FindObjectOfType<EveryplayHUD>().targetObject;
        // Before any recording in this session, the share button stays hidden.
        Run("click EveryplayButton");
        Assert.False(rec.shareButton.gameObject.activeSelf);
        // Starting a recording swaps the sprite to rec_stop, hides the face-cam button and shows
        // the HUD icon. The next click reverses all three.
        Run("click RecordButton");
        Assert.Equal("rec_stop", rec.recordImage.sprite.name);
        Assert.False(rec.faceCamButton.gameObject.activeSelf);
        Assert.True(icon.activeSelf);
        Run("click RecordButton");
        Assert.Equal("rec_start", rec.recordImage.sprite.name);
        Assert.True(rec.faceCamButton.gameObject.activeSelf && rec.faceCamButton.interactable);
        Assert.False(icon.activeSelf);
        // The share action writes its message to the console, so Run returns it.
        Assert.Contains("Everyplay: sharing the last recording", Run("click ShareButton"));
        Run("click FaceCamButton");
        Assert.True(Everyplay.FaceCamIsSessionRunning());
        // The second face-cam click ends the session. The toggle's new state is saved as 1 under
        // AutoRecord.
        Run("click FaceCamButton", "click AutoRecordToggle");
        Assert.False(Everyplay.FaceCamIsSessionRunning());
        Assert.Equal(1, PlayerPrefs.GetInt("AutoRecord"));
        Run("click RecordButton", "click EveryplayCloseButton");
        // The recording is stopped on Everyplay itself, not through the button, while the menu is
        // closed.
        Everyplay.StopRecording();
        Run("click EveryplayButton");
        Assert.True(rec.faceCamButton.gameObject.activeSelf && rec.faceCamButton.interactable);
        Assert.Equal("rec_start", rec.recordImage.sprite.name);
        Assert.True(rec.autoRecordToggle.isOn);
        Assert.False(icon.activeSelf);

        Program.ResetWorld();
        Boot();
        // The reset world destroyed the earlier menu, so the new one must be looked up again.
        rec = Object.FindObjectOfType<TitleManager>().everyplayUI;
        Run("click EveryplayButton", "click RecordButton", "click EveryplayCloseButton");
        Everyplay.StopRecording();
        Run("click EveryplayButton");
        Assert.True(rec.shareButton.gameObject.activeSelf);
    }

    [Fact]
    public void ResultCaptureWritesScreenshotAndRestoresObjects()
    {
        // First run: the device counts as a console, and no screenshot file may be written. Second
        // run: it counts as a handheld, and the file must appear.
        foreach (bool tv in new[] { true, false })
        {
            Program.ResetWorld();
            SystemInfo.deviceType = tv ? DeviceType.Console : DeviceType.Handheld;
            Boot();
            GameManager.Instance.PlayGame();
            Run("wait 0.5");
            var capture = Object.FindObjectOfType<CaptureResult>();
            GameObject hide = GameObject.Find("HomeButton"), show = Object.FindObjectOfType<EveryplayHUD>().targetObject;
            bool done = false;
            // The capture has a 0.5 s delay and is 640 wide. The callback records whether both
            // lists are back to their state before the capture: hide active again and show
            // inactive again.
            capture.InitCapture(0.5f, 640, new[] { hide }, new[] { show }, () => done = hide.activeSelf && !show.activeSelf);
            // At 0.4 s the 0.5 s delay has not passed, so done is still false. By 0.6 s it has
            // passed.
            Run("wait 0.4");
            Assert.False(done);
            Run("wait 0.2");
            string file = Path.Combine(Application.persistentDataPath, "Screenshot.png");
            Assert.Equal(!tv, File.Exists(file));
            Assert.True(done);
            Assert.True(hide.activeSelf);
            Assert.False(show.activeSelf);
            // The capture image is 640 by 360, a 16:9 shape.
            Assert.Contains("CaptureImage2 raw 640x360", Run("show"));
            if (!tv)
            {
                byte[] png = File.ReadAllBytes(file);
                // A PNG holds its width and height as big-endian 32-bit values at bytes 16–23:
                // 0x00000280 is 640 and 0x00000168 is 360. These match the capture size.
                Assert.Equal(new byte[] { 0, 0, 2, 128, 0, 0, 1, 104 }, png.Skip(16).Take(8).ToArray());
            }
        }
    }

    [Fact]
    public void CameraWidensFovLetterboxesAndTakesStageColour()
    {
        // The width is set before Boot so that the camera setup sees it at start-up.
        Screen.width = 1440;
        Boot();
        Camera main = Camera.main;
        // The main view keeps the middle 0.75 of the height. That leaves bars of 0.125 below and
        // above: 0.125 + 0.75 + 0.125 = 1.
        Assert.Equal(0.125f, main.rect.y, 3);
        Assert.Equal(0.75f, main.rect.height, 3);
        // Unity's GetComponentsInChildren also searches the object itself, so the main camera's
        // own object is filtered out. Only the two bar cameras remain.
        var sides = main.GetComponentsInChildren<CameraSide>(true).Where(s => s.gameObject != main.gameObject).ToArray();
        Assert.Equal(2, sides.Length);
        Assert.All(sides, s => Assert.True(s.gameObject.activeInHierarchy));
        // The bars start at y 0 (bottom) and y 0.875 (top). The values are rounded to 3 places to
        // absorb float error.
        Assert.Equal(new[] { 0f, 0.875f }, sides.Select(s => (float)Math.Round(s.target.rect.y, 3)));
        // The first bar's pattern is mirrored vertically by a y scale of -1.
        Assert.Equal(-1f, sides[0].pattern.rectTransform.localScale.y);
        Run("click Stage2Button");
        // Stage 2's colour is entry 1 of the bar's colors, so stages are counted from 0 there.
        Color stage2 = sides[0].colors[1];
        Assert.Equal(stage2, main.backgroundColor);
        Assert.All(sides, s => Assert.Equal(stage2, s.target.backgroundColor));
        // The new object has no camera of its own, yet the main camera's field of view becomes 75.
        new GameObject("FovCamera").AddComponent<CameraSetting>();
        Assert.Equal(75f, main.fieldOfView, 3);
    }

    [Fact]
    public void TweensRunOnceLoopPingpongAndColliderRestarts()
    {
        Boot();
        // Image colour starts white, so each tween to red moves green from 1 to 0. By these checks
        // a tween lasts about 1 s.
        var tweens = new[] { Tween.LoopType.None, Tween.LoopType.Loop, Tween.LoopType.Pingpong }.Select(loop =>
        {
            var c = new GameObject("Tween" + loop, typeof(Image)).AddComponent<ColorChanger>();
            c.endColor = Color.red;
            c.loopType = loop;
            return c;
        }).ToArray();
        Func<int, float> green = i => tweens[i].GetComponent<Image>().color.g;
        var bumper = tweens[0].gameObject.AddComponent<TweenCollider>();
        bumper.tweenTarget = tweens[0];
        Run("wait 0.5");
        // At 0.5 s, halfway, green is near 0.5.
        Assert.InRange(green(0), 0.45f, 0.55f);
        // At 1.25 s the one-shot tween stays at 0 and is complete. The loop has restarted 0.25 s
        // ago, so green is about 0.75. The ping-pong has been returning for 0.25 s, so green is
        // about 0.25.
        Run("wait 0.75");
        Assert.Equal(0f, green(0));
        Assert.True(tweens[0].IsComplete());
        Assert.InRange(green(1), 0.7f, 0.85f);
        Assert.InRange(green(2), 0.15f, 0.3f);
        // A collision restarts the finished tween at its start colour at once.
        bumper.OnCollisionEnter(new Collision());
        Assert.Equal(1f, green(0));
        // 1.05 s after the restart the tween has ended. A collision then is ignored, but one 0.1 s
        // later restarts it. So restarts are refused for a while after the previous one.
        Run("wait 1.05");
        Assert.Equal(0f, green(0));
        bumper.OnCollisionEnter(new Collision());
        Assert.Equal(0f, green(0));
        Run("wait 0.1");
        bumper.OnCollisionEnter(new Collision());
        Assert.Equal(1f, green(0));
        // A real-time tween keeps running while Time.timeScale is 0. After 0.5 s it is halfway.
        var real = new GameObject("RealTween", typeof(Image)).AddComponent<ColorChanger>();
        real.endColor = Color.red;
        real.isRealTime = true;
        Time.timeScale = 0f;
        Run("wait 0.5");
        Assert.InRange(real.GetComponent<Image>().color.g, 0.45f, 0.55f);
    }

    [Fact]
    public void PlayButtonTintsLabelAndHighlightWithInteractable()
    {
        Boot();
        TitleManager tm = Object.FindObjectOfType<TitleManager>();
        Graphic label = tm.playButton.GetComponent<CustomButtonUI>().graphics[0].targetGraphic;
        GameObject highlight = tm.playButton.GetComponent<CustomButtonUI>().highlight;
        // Choosing stage 2, which is still locked in a fresh world, makes the play button
        // non-interactable. The 0.1 s wait gives the button a later frame to react.
        Run("click Stage2Button", "wait 0.1");
        Assert.False(highlight.activeSelf);
        // This is the default block's disabled colour, (200, 200, 200, 128) divided by 255.
        Assert.Equal(ColorBlock.defaultColorBlock.disabledColor, label.color);
        Run("click Stage1Button", "wait 0.1");
        Assert.True(highlight.activeSelf);
        Assert.Equal(Color.white, label.color);
        // With SpriteSwap the label is not tinted and stays white, while the highlight still
        // follows interactable.
        tm.playButton.transition = Selectable.Transition.SpriteSwap;
        Run("click Stage2Button", "wait 0.1");
        Assert.False(highlight.activeSelf);
        Assert.Equal(Color.white, label.color);
    }

    [Fact]
    public void ColorTintElementsSwitchColoursAndSprites()
    {
        var go = new GameObject("Element", typeof(Text), typeof(Outline));
        Image image = new GameObject("ElementImage", typeof(Image)).GetComponent<Image>();
        Sprite on = new Sprite { name = "on" }, off = new Sprite { name = "off" };
        // These elements are made with new and share one Text and one Image, so each assert sees
        // the last element that wrote.
        var text = new ColorTintText { textUI = go.GetComponent<Text>() };
        var outline = new OutlineText { textUI = text.textUI, outline = go.GetComponent<Outline>() };
        var withImage = new ColorTintTextWithImage { textUI = text.textUI, imageUI = image, activeSprite = on, deactiveSprite = off };
        var tint = new ColorTintImage { imageUI = image, activeSprite = on };
        // An inactive text element turns black. An active one turns white.
        text.IsActive = false;
        Assert.Equal(Color.black, text.textUI.color);
        // The outline uses the reverse colours: white when inactive and black when active.
        // Activating it also turns the text white.
        outline.IsActive = false;
        Assert.Equal(Color.white, outline.outline.effectColor);
        outline.IsActive = true;
        Assert.Equal(Color.black, outline.outline.effectColor);
        Assert.Equal(Color.white, text.textUI.color);
        // The image variant turns the text black, shows the inactive sprite and makes the image
        // grey.
        withImage.IsActive = false;
        Assert.Equal(Color.black, text.textUI.color);
        Assert.Equal(off, image.sprite);
        Assert.Equal(Color.gray, image.color);
        // Activating the plain image element restores white but leaves the sprite at off, although
        // its activeSprite is on.
        tint.IsActive = true;
        Assert.Equal(off, image.sprite);
        Assert.Equal(Color.white, image.color);
    }

    [Fact]
    public void SoundPlaysLoopedPausesResumesAndSavedSettingMutes()
    {
        // A saved SoundEffect of 1 means muted, so Boot sets the listener volume to 0.
        PlayerPrefs.SetInt("SoundEffect", 1);
        Boot();
        Assert.Equal(0f, AudioListener.volume);
        AudioClip theme = new AudioClip { name = "theme" }, race = new AudioClip { name = "race" };
        AudioSource source = GameManager.Instance.GetComponent<AudioSource>();
        GameManager.PlaySound(theme, 0.5f);
        Assert.True(source.isPlaying && source.loop);
        GameManager.PauseSound();
        Assert.False(source.isPlaying);
        // Asking for the clip that is already loaded while paused changes nothing: it stays paused
        // at volume 0.5.
        GameManager.PlaySound(theme, 1f);
        Assert.False(source.isPlaying);
        Assert.Equal(0.5f, source.volume);
        GameManager.ResumeSound();
        Assert.True(source.isPlaying);
        // A different clip replaces the current one and takes the new volume.
        GameManager.PlaySound(race, 1f);
        Assert.Equal(race, source.clip);
        Assert.Equal(1f, source.volume);
    }

    [Fact]
    public void TestToolsResetClearAndPanelOnlyInTestMode()
    {
        PlayerPrefs.SetInt("Animal Rabbit", 1);
        PlayerPrefs.SetInt("Current Animal", 2);
        Boot();
        GameManager gm = GameManager.Instance;
        // While isTest is false, ShowTest does not show the button, so the click prints that no
        // active object has that name.
        gm.ShowTest();
        Assert.Contains("No active object named TestButton", Run("click TestButton"));
        Assert.DoesNotContain("TestPanel", Run("show"));
        gm.isTest = true;
        // With isTest on, going back to the title and waiting 0.5 s shows the test button.
        gm.MoveTitle();
        Run("wait 0.5", "click TestButton");
        Assert.Contains("TestPanel", Run("show"));
        Run("call TitleManager.StageAllClear");
        Assert.All(gm.stageData, s => Assert.True(s.isClear()));
        Run("call TitleManager.StageReset");
        // After StageReset only the first stage is open (level 0). The others are locked at -1.
        Assert.Equal(new[] { 0, -1, -1 }, gm.stageData.Select(s => s.level));
        gm.ClearStage(0);
        // ClearStage(0) unlocks stage 2, so its play button is interactable. AnimalReset sets both
        // animal keys to 0 but keeps the stage progress. HideTestButton closes the panel.
        Run("click Stage2Button", "call TitleManager.AnimalReset", "click HideTestButton");
        Assert.True(gm.stageData[0].isClear());
        Assert.True(Object.FindObjectOfType<TitleManager>().playButton.interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("Animal Rabbit"));
        Assert.Equal(0, PlayerPrefs.GetInt("Current Animal"));
        Assert.DoesNotContain("TestPanel", Run("show"));
    }

    [Fact]
    public void JumpRisesWithHoldUpToMaxAndLands()
    {
        Boot();
        Transform player = StageManager.Instance.player;
        // Presses jump through TitleManager.JumpKey or CameraSide.Jump, holds it for the given
        // seconds, then releases. It then samples 120 frames (2 s at 60 frames per second) for the
        // highest point and requires the player back at height 0.
        Func<string, float, float> jump = (type, hold) =>
        {
            Run("call " + type + (type == "TitleManager" ? ".JumpKey" : ".Jump"), "wait " + hold, "call " + type + ".JumpKeyUp");
            float peak = 0f;
            for (int i = 0; i < 120; i++)
            {
                StandIn.RunFrames(1);
                peak = Math.Max(peak, player.localPosition.y);
            }
            Assert.Equal(0f, player.localPosition.y);
            return peak;
        };
        // A 0.1 s hold peaks at 0.3–0.45 and a 0.5 s hold at 1–1.15, so height grows with hold
        // time.
        float low = jump("TitleManager", 0.1f), high = jump("CameraSide", 0.5f);
        Assert.InRange(low, 0.3f, 0.45f);
        Assert.InRange(high, 1f, 1.15f);
        // Holds of 1.5 s and 3 s reach exactly the same peak, so the rise stops at a maximum
        // before 1.5 s.
        Assert.Equal(jump("TitleManager", 1.5f), jump("TitleManager", 3f));
    }

    [Fact]
    public void ProgressCancelsAfterItsTimeUnlessHidden()
    {
        Boot();
        int cancels = 0;
        // Shows the progress overlay for 1 s, with a cancel callback that counts in cancels.
        GameManager.Instance.ShowProgress(1f, () => cancels++);
        Assert.True(GameManager.Instance.IsProgress);
        // The overlay is still there at 0.9 s and gone by 1.1 s, and the cancel callback has run
        // once.
        Assert.Contains("Progress [progress]", Run("wait 0.9", "show"));
        Assert.DoesNotContain("Progress [progress]", Run("wait 0.2", "show"));
        Assert.Equal(1, cancels);
        Assert.False(GameManager.Instance.IsProgress);
        GameManager.Instance.ShowProgress(1f, () => cancels++);
        Run("wait 0.5");
        // Hiding the overlay by hand at 0.5 s stops its timer. A further 1 s passes without a
        // second cancel.
        GameManager.Instance.HideProgress();
        Run("wait 1");
        Assert.Equal(1, cancels);
    }
}
