using UnityEngine;

/// <summary>
/// Serializable container for all settings; Settings keeps aliases to its parts.
/// </summary>
[System.Serializable]
public class SettingsData
{
	// Toggle loading and saving
	[HideInInspector] public bool loadSave;

	[HideInInspector] public string saveVersion = "None";

	public AudioGameData audio = new AudioGameData();

	public ControlsData controls = new ControlsData();

	public GameSpecificsData gameSpecifics = new GameSpecificsData();

	public GraphicsData graphics = new GraphicsData();

	public VideoData video = new VideoData();
}
