using UnityEngine;

/// <summary>
/// Static access to the game details and the platform data of _Game.
/// </summary>
public static class Game
{
	public static GameDetailsData details = new GameDetailsData();

	public static GamePlatformData platform = new GamePlatformData();

	/// <summary>
	/// Stores both data objects and fills in the current platform; every player that is not WebGL,
	/// Android or iOS counts as PC.
	/// </summary>
	public static void Initialize(GameDetailsData aDetailsData, GamePlatformData aPlatformData)
	{
		details = aDetailsData;
		platform = aPlatformData;

		switch (Application.platform)
		{
			case RuntimePlatform.WebGLPlayer:
				platform.currentPlatform = GamePlatformData.SupportedPlatforms.WebGL;
				break;
			case RuntimePlatform.Android:
				platform.currentPlatform = GamePlatformData.SupportedPlatforms.Android;
				break;
			case RuntimePlatform.IPhonePlayer:
				platform.currentPlatform = GamePlatformData.SupportedPlatforms.iOS;
				break;
			default:
				platform.currentPlatform = GamePlatformData.SupportedPlatforms.PC;
				break;
		}

		platform.isMobile = platform.currentPlatform == GamePlatformData.SupportedPlatforms.Android || platform.currentPlatform == GamePlatformData.SupportedPlatforms.iOS;

		Debug.Log("[Game] Available... Version: " + details.version + ", platform: " + platform.currentPlatform);
	}
}
