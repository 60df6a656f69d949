using UnityEngine;

/// <summary>
/// The platform the game runs on. currentPlatform and isMobile are set from Application.platform by
/// Game.Initialize.
/// </summary>
[System.Serializable]
public class GamePlatformData
{
	public enum SupportedPlatforms
	{
		PC,
		WebGL,
		Android,
		iOS
	}

	[ReadOnly] public SupportedPlatforms currentPlatform = SupportedPlatforms.PC;

	[ReadOnly] public bool isMobile;

	/// <summary>
	/// Read by Debug on every call; false silences all log messages.
	/// </summary>
	public bool enableLogging = true;
}
