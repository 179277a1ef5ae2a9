/*
 * Keeps targetObject visible only while Everyplay is recording. Start applies the current state,
 * and the RecordingStarted and RecordingStopped handlers switch it afterwards.
 */
using UnityEngine;

public class EveryplayHUD : MonoBehaviour
{
	public GameObject targetObject = null;

	private void Awake()
	{
		// Subscribed in Awake and removed in OnDestroy, so the static events stop calling this
		// object once it is destroyed.
		Everyplay.RecordingStarted += HandleRecordingStarted;
		Everyplay.RecordingStopped += HandleRecordingStopped;
	}

	private void Start()
	{
		if (this.targetObject != null)
		{
			this.targetObject.SetActive(Everyplay.IsRecording ());
		}
	}

	private void OnDestroy()
	{
		Everyplay.RecordingStarted -= HandleRecordingStarted;
		Everyplay.RecordingStopped -= HandleRecordingStopped;
	}

	private void HandleRecordingStarted()
	{
		if (this.targetObject != null)
		{
			this.targetObject.SetActive(true);
		}
	}

	private void HandleRecordingStopped()
	{
		if (this.targetObject != null)
		{
			this.targetObject.SetActive(false);
		}
	}
}
