using UnityEngine;

/// <summary>
/// The program's start, on the _Game object. Awake hands the inspector data to the static managers
/// in the order their code needs.
/// </summary>
public class GameScript : MonoBehaviour
{
	public GameDetailsData details = new GameDetailsData();

	public GamePlatformData platform = new GamePlatformData();

	public SettingsData settings = new SettingsData();

	public UserData user = new UserData();

	public BrandingData branding = new BrandingData();

	public CampaignData campaignData = new CampaignData();

	void Awake()
	{
		// Game comes first: Debug reads Game.platform on every call, Settings and User read it for
		// their save location.
		Game.Initialize(details, platform);

		// Settings and User may load a saved file; the fields keep the objects in use, since
		// Achievements writes through _Game's user.
		settings = Settings.Initialize(settings);
		user = User.Initialize(user);

		Branding.Initialize(branding);
		Services.Initialize();
		Campaign.Initialize(campaignData);

		// The settings' setters ran before the mixer was loaded, so the saved mute and volume are
		// applied again now.
		Audio.Initialize();
		Audio.MuteAll(Settings.audio.mute);
		Audio.MusicVolume(Settings.audio.musicVolume);

		Ambient.Set(Campaign.campaignData.defaultAmbient);
		Cameras.Initialize();
		Block.Initialize();
		ThirdPartyApi.Initialize();

		if (User.achievementData.achievements == null || User.achievementData.achievements.Count == 0)
		{
			Achievements.DefaultAchievementList();
		}

		Debug.Log("[GameScript] Awake(). Game started.");
	}

	/// <summary>
	/// Progress is saved when the application quits.
	/// </summary>
	void OnApplicationQuit()
	{
		User.Save();
	}
}
