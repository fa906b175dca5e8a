using System;
using DorroRix;
using UnityEngine;

/// <summary>
/// Records rounds with Everyplay when the player's auto-record setup is on, and shares the last
/// recording; the control panel is its window.
/// </summary>
public class BRANELOREveryPlayControl : MonoSingletonBase<BRANELOREveryPlayControl>
{
	public static event Action OnRecordingStopped;
	public GameObject controlPanel;

	public bool isRecording { get; private set; }
	public bool hasRecord { get; private set; }

	public void handleAutoRecord()
	{
		if (OS_PlayerSetup.instance != null && OS_PlayerSetup.instance.AutoRecord) isRecording = true;
	}

	public void StopRecording()
	{
		if (!isRecording) return;
		isRecording = false;
		hasRecord = true;
		if (OnRecordingStopped != null) OnRecordingStopped();
	}

	/// <summary>
	/// At the end of a round the recording controls close.
	/// </summary>
	public void shutdownRecordingAccess()
	{
		if (controlPanel != null) controlPanel.SetActive(false);
	}

	public void shareVideo()
	{
		if (hasRecord) Everyplay.ShowSharingModal();
	}

	public void toggleControlPanel(bool backbutton)
	{
		if (controlPanel != null) controlPanel.SetActive(!controlPanel.activeSelf);
	}
}
