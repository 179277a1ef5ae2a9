// Stand-in for Everyplay (gameplay recording and sharing): recording on/off with its events, face-cam permission
// (granted when asked) and session; Show and ShowSharingModal print.
using System;
using UnityEngine;

public static class Everyplay
{
	public enum FaceCamPreviewOrigin
	{
		BottomLeft = 2,
	}

	static bool recording;
	static bool faceCamPermission;
	static bool faceCamSession;

	public static event Action RecordingStarted;
	public static event Action RecordingStopped;

	public static bool IsRecording()
	{
		return recording;
	}

	/// <summary>
	/// The frame rate is ignored in this stub, while Everyplay uses it as the recording's target
	/// frame rate.
	/// </summary>
	public static void SetTargetFPS(int fps)
	{
	}

	public static void StartRecording()
	{
		if (recording)
			return;
		recording = true;
		if (RecordingStarted != null)
			RecordingStarted();
	}

	public static void StopRecording()
	{
		if (!recording)
			return;
		recording = false;
		if (RecordingStopped != null)
			RecordingStopped();
	}

	public static bool FaceCamIsRecordingPermissionGranted()
	{
		return faceCamPermission;
	}

	public static void FaceCamRequestRecordingPermission()
	{
		faceCamPermission = true;
	}

	public static bool FaceCamIsSessionRunning()
	{
		return faceCamSession;
	}

	public static void FaceCamStartSession()
	{
		faceCamSession = faceCamPermission;
	}

	public static void FaceCamStopSession()
	{
		faceCamSession = false;
	}

	/// <summary>
	/// Preview settings are ignored in this stub; Everyplay applies them to the face-cam preview.
	/// </summary>
	public static void FaceCamSetPreviewVisible(bool visible) { }
	public static void FaceCamSetPreviewOrigin(FaceCamPreviewOrigin origin) { }
	public static void FaceCamSetPreviewScaleRetina(bool scale) { }
	public static void FaceCamSetPreviewBorderWidth(int width) { }
	public static void FaceCamSetPreviewSideWidth(int width) { }
	public static void FaceCamSetPreviewPositionX(int x) { }
	public static void FaceCamSetPreviewPositionY(int y) { }

	// 1 for a tablet, 0 for a phone, told by the screen's shape: tablets are 4:3 to 16:10, phones 16:9 and longer.
	public static int GetUserInterfaceIdiom()
	{
		float ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height);
		return ratio < 1.7f ? 1 : 0;
	}

	public static void Show()
	{
		Console.WriteLine("Everyplay: show");
	}

	public static void ShowSharingModal()
	{
		Console.WriteLine("Everyplay: sharing the last recording");
	}

	internal static void Reset()
	{
		recording = false;
		faceCamPermission = false;
		faceCamSession = false;
		RecordingStarted = null;
		RecordingStopped = null;
	}
}
