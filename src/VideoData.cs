using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

/// <summary>
/// Serializable container for all video settings.
/// </summary>
[System.Serializable]
public class VideoData
{
	[SerializeField] private bool HideUI;

	public bool hideUI
	{
		get
		{
			return HideUI;
		}
		set
		{
			HideUI = value;
			SetGUI(HideUI);
		}
	}

	[SerializeField] private bool ScreenShake = true;

	public bool screenShake
	{
		get
		{
			return ScreenShake;
		}
		set
		{
			ScreenShake = value;
		}
	}

	void SetGUI(bool aHide)
	{
		//__LOOK: I check isPlaying since there's runtime parts that will break in Editor Mode.
		if (Application.isPlaying && InterfaceScript.instance != null)
		{
			if (aHide)
			{
				InterfaceScript.instance.GetComponent<Canvas>().enabled = false;
			}
			else
			{
				InterfaceScript.instance.GetComponent<Canvas>().enabled = true;
			}
		}
	}
}
