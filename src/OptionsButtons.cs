/*
 * Drives the option buttons shared by the menu and settings panels, switching behaviour on the
 * name of the parent object. OnEnable finds the buttons that parent needs. OnButton routes a
 * pressed button by its name to a setting change or a panel switch. Update shows each on/off pair
 * so that only the button matching the current state is visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionsButtons : MonoBehaviour
{
	//
	// Variables
	//
	private GameObject audioToggleOffButton;
	private GameObject audioToggleOnButton;
	private GameObject qualityToggleOffButton;
	private GameObject qualityToggleOnButton;
	private GameObject fullscreenToggleOffButton;
	private GameObject fullscreenToggleOnButton;
	private GameObject leaderboardsButton;
	private bool showLeaderboardsButton;
	private GameObject button;
	public string panel;

	//
	// Events
	//
	
	void Awake ()
	{

	}

	private void OnEnable ()
	{
		// The audio pair is looked up under any parent, while the leaderboard, quality and
		// fullscreen buttons are found only under MenuPanel or SettingsPanel.
		audioToggleOffButton = transform.Find ("AudioToggleOffButton").gameObject;
		audioToggleOnButton = transform.Find ("AudioToggleOnButton").gameObject;
		panel = transform.parent.name;
		if (panel == "MenuPanel") {
			leaderboardsButton = transform.Find ("LeaderboardsButton").gameObject;
			showLeaderboardsButton = Branding.useLeaderBoards;
		}
		if (panel == "SettingsPanel") {
			qualityToggleOffButton = transform.Find ("QualityToggleOffButton").gameObject;
			qualityToggleOnButton = transform.Find ("QualityToggleOnButton").gameObject;
			fullscreenToggleOffButton = transform.Find ("FullscreenToggleOffButton").gameObject;
			fullscreenToggleOnButton = transform.Find ("FullscreenToggleOnButton").gameObject;
			// On mobile the fullscreen pair is hidden here, and Update skips it, so it stays
			// hidden.
			if (Game.platform.isMobile) {
				fullscreenToggleOffButton.SetActive (false);
				fullscreenToggleOnButton.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Overload for UI events that pass the button object; routing still goes by the button's name.
	/// </summary>
	public void OnButton (GameObject aButton)
	{
		button = aButton;
		OnButton (button.name);
	}

	public void OnButton (string aButtonName)
	{
		Debug.Log ("[OptionsButtons] OnButton received: " + aButtonName);
		switch (aButtonName) {
		// Opens the leaderboards for level 0 under the name Best Score.
		case "LeaderboardsButton":
			Dictionary<string, object> aHighscoreData = new Dictionary<string, object> ();
			aHighscoreData.Add ("level", 0);
			aHighscoreData.Add ("levelName", "Best Score");
			ThirdPartyApi.ShowLeaderboards (aHighscoreData);
			Audio.PlaySFX ("Interface/Select");
			break;
		case "HelpButton":
			// Hides the current panel before showing HelpPanel.
			InterfaceScript.instance.SetPanelActive (InterfaceScript.instance.currentPanel, false);
			InterfaceScript.instance.SetPanelActive ("HelpPanel", true);
			Audio.PlaySFX ("Interface/Select");
			break;
		// The audio toggles save without playing the select sound.
		case "AudioToggleOffButton":
			Settings.audio.mute = true;
			Settings.Save ();
			break;
		case "AudioToggleOnButton":
			Settings.audio.mute = false;
			Settings.Save ();
			break;
		case "QualityToggleOffButton":
			Settings.graphics.quality = GraphicsData.Qualities.Low;
			Settings.Save ();
			Audio.PlaySFX ("Interface/Select");
			break;
		case "QualityToggleOnButton":
			Settings.graphics.quality = GraphicsData.Qualities.High;
			Settings.Save ();
			Audio.PlaySFX ("Interface/Select");
			break;
		case "FullscreenToggleOffButton":
			Screen.fullScreen = false;
			Audio.PlaySFX ("Interface/Select");
			break;
		case "FullscreenToggleOnButton":
			Screen.fullScreen = true;
			Audio.PlaySFX ("Interface/Select");
			break;
		}
	}

	/// <summary>
	/// Runs every frame so the pairs follow changes made anywhere. Each On button appears while its
	/// feature is off: AudioToggleOnButton while audio is muted, QualityToggleOnButton while
	/// quality is Low, and FullscreenToggleOnButton while the screen is not fullscreen.
	/// </summary>
	void Update ()
	{
		audioToggleOnButton.SetActive (Audio.allMuted);
		audioToggleOffButton.SetActive (!Audio.allMuted);
		if (panel == "MenuPanel") {
			leaderboardsButton.SetActive (showLeaderboardsButton);
		}
		if (panel == "SettingsPanel") {
			qualityToggleOnButton.SetActive (Settings.graphics.quality == GraphicsData.Qualities.Low);
			qualityToggleOffButton.SetActive (!(Settings.graphics.quality == GraphicsData.Qualities.Low));	
			if (!Game.platform.isMobile) {
				fullscreenToggleOnButton.SetActive (!Screen.fullScreen);
				fullscreenToggleOffButton.SetActive (Screen.fullScreen);	
			}
		}
	}
}
