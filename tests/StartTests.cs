/*
 * Each test builds a new game through TestGame.Start, which deletes the saved files under
 * Assets/User and returns a Host on a reset engine. The tests then check the static managers, the
 * scene objects and the files the game writes. These tests share static state and real files under
 * the working folder, so they rely on TestGame resetting that state and on parallel test runs
 * being off. Output captures what logging and the third party API print. TestGame.Restart runs the
 * program again on the files the previous run saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start, branding, campaign, logging, settings, profile, sitelock, third party api and video
// settings.
public class StartTests
{
	/// <summary>
	/// These paths are relative to the working folder, which TestGame.Start sets to the repository
	/// root. Start deletes Assets/User, so neither file exists until the game writes it.
	/// </summary>
	const string SettingsFile = "Assets/User/ODRSettings.dat";
	const string UserFile = "Assets/User/OperationDesertRoad.dat";

	// Runs anAction with Console.Out captured, and returns what it printed.
	static string Output(Action anAction)
	{
		// The old writer is kept so the finally block can restore it even if anAction throws.
		// Without that, later tests would write into this test's buffer.
		TextWriter old = Console.Out;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		try
		{
			anAction();
		}
		finally
		{
			Console.SetOut(old);
		}
		// The buffer is read after the restore, so it holds only what anAction wrote. If anAction
		// wrote nothing, the result is an empty string.
		return text.ToString();
	}

	/// <summary>
	/// A default PC start. The Same check shows that User.userData is the very object held by the
	/// _Game GameScript.
	/// </summary>
	[Fact]
	public void StartInitializesTheManagersAndShowsTheMenu()
	{
		Host host = TestGame.Start();
		Assert.StartsWith("MenuPanel\n", host.Screen());
		Assert.Equal("MenuPanel", InterfaceScript.instance.currentPanel);
		Assert.Equal("1.0", Game.details.version);
		Assert.Equal("Xform", Branding.name);
		Assert.Equal("DefaultAmbient", Campaign.campaignData.defaultAmbient);
		Assert.NotNull(Campaign.dataList);
		Assert.NotNull(Audio.audio);
		Assert.NotNull(Ambient.currentAmbientData);
		Assert.NotNull(Cameras.allCameras);
		Assert.IsType<XformApi>(ThirdPartyApi.api);
		Assert.Equal(23, User.achievementData.achievements.Count);
		Assert.Same(GameObject.Find("_Game").GetComponent<GameScript>().user, User.userData);
		Assert.True(File.Exists(SettingsFile) && File.Exists(UserFile));
	}

	/// <summary>
	/// Each platform is started in turn. Sitelock is expected only on WebGL, and advertisements
	/// only on Android and iOS.
	/// </summary>
	[Fact]
	public void BrandingAppliesThePlatformRules()
	{
		// PC last: the editor case below runs on PC.
		foreach (string platform in new[] { "WebGL", "Android", "iOS", "PC" })
		{
			TestGame.Start(platform);
			Assert.Equal(platform == "WebGL", Branding.sitelock);
			Assert.Equal(platform == "Android" || platform == "iOS", Branding.advertisements);
		}
		// In the editor, Initialize is expected to turn sitelock off even though the data asks for
		// it, and to turn advertisements on.
		Application.isEditor = true;
		Branding.Initialize(new BrandingData { sitelock = true });
		Assert.True(Branding.advertisements);
		Assert.False(Branding.sitelock);
	}

	/// <summary>
	/// New is expected to update the Branding statics and also to give the same instance to the
	/// _Game GameScript.
	/// </summary>
	[Fact]
	public void BrandingStoreAndNew()
	{
		TestGame.Start();
		Branding.Store(new BrandingData { name = "Stored", sitelock = true });
		Assert.Equal("Stored", Branding.name);
		Assert.True(Branding.sitelock);
		BrandingData created = Branding.New("Created");
		Assert.Equal("Created", Branding.name);
		Assert.Same(created, GameObject.Find("_Game").GetComponent<GameScript>().branding);
	}

	[Fact]
	public void XBrandingKeysTakeTheBranding()
	{
		Host host = TestGame.Start();
		// The host's screen dump lists text elements as "text Name: value", and the small print is
		// matched in that form.
		Assert.Contains("text SmallPrint: © 2016", host.Screen());
		Image logo = InterfaceScript.instance.transform.Find("MenuPanel/BrandingButton").GetComponent<Image>();
		Assert.True(logo.enabled && logo.sprite.name == "Logo");
		// The assertions expect XBranding to give the Badge image the stored sprite while leaving
		// it disabled, because showBadge is false. The Logo image is expected to stay enabled
		// because showLogo is true.
		Branding.Store(new BrandingData { badge = new Sprite("Badge"), showBadge = false, showLogo = true });
		GameObject badge = new GameObject("Badge", typeof(Image));
		badge.AddComponent<XBranding>();
		Assert.Equal("Badge", badge.GetComponent<Image>().sprite.name);
		Assert.False(badge.GetComponent<Image>().enabled);
		GameObject logoWithoutLinks = new GameObject("Logo", typeof(Image));
		logoWithoutLinks.AddComponent<XBranding>();
		Assert.True(logoWithoutLinks.GetComponent<Image>().enabled);
	}

	[Fact]
	public void CampaignInitializeAndNew()
	{
		TestGame.Start();
		Assert.Same(GameObject.Find("_Game").GetComponent<GameScript>().campaignData, Campaign.campaignData);
		// The same instance must end up in both the _Game GameScript and Campaign.campaignData.
		CampaignData created = Campaign.New("Created");
		Assert.Same(created, GameObject.Find("_Game").GetComponent<GameScript>().campaignData);
		Assert.Same(created, Campaign.campaignData);
	}

	[Fact]
	public void UpdateCampaignDataListRebuildsTheListFromTheFolders()
	{
		TestGame.Start();
		string path = "Assets/Project Assets/Resources/Data/CampaignListData.json";
		string saved = File.ReadAllText(path);
		DateTime before = File.GetLastWriteTimeUtc(path);
		try
		{
			// Clearing dataList first means the assertions read the list that
			// UpdateCampaignDataList built, not the one loaded at start.
			Campaign.dataList = null;
			Campaign.UpdateCampaignDataList();
			// A later write time shows that the JSON file was rewritten.
			Assert.True(File.GetLastWriteTimeUtc(path) > before);
			// Comparing sorted copies makes the check independent of the order in which the
			// folders were enumerated.
			Assert.Equal(new[] { "CanyonA", "RoadA", "VillageA" }, Sorted(Campaign.dataList.desertBlocks));
			Assert.Equal(new[] { "OasisBonus", "RoadBonus" }, Sorted(Campaign.dataList.bonusBlocks));
			Assert.Equal(new[] { "DefaultAmbient", "DefaultAmbientEditor", "DesertDusk", "DesertNoon" }, Sorted(Campaign.dataList.ambients));
			Assert.Empty(Campaign.dataList.customLevels);
		}
		finally
		{
			// A broken rebuild must not leave a wrong list for the other tests.
			File.WriteAllText(path, saved);
		}
	}

	/// <summary>
	/// Sorts a copy, so the caller's list stays unchanged. The ordinal comparison keeps the result
	/// independent of culture: "DefaultAmbient" sorts before "DefaultAmbientEditor" because it is a
	/// prefix of it.
	/// </summary>
	static List<string> Sorted(List<string> aList)
	{
		List<string> sorted = new List<string>(aList);
		sorted.Sort(StringComparer.Ordinal);
		return sorted;
	}

	[Fact]
	public void DebugLogPrintsOnlyWhenLoggingIsOn()
	{
		TestGame.Start();
		Game.platform.enableLogging = false;
		// With logging off, none of the three Debug levels may print anything, so the captured
		// text must be exactly empty.
		Assert.Equal("", Output(() => { Debug.Log("hidden"); Debug.LogWarning("hidden"); Debug.LogError("hidden"); }));
		Game.platform.enableLogging = true;
		Assert.Contains("shown", Output(() => Debug.Log("shown")));
	}

	[Fact]
	public void SettingsSaveLoadAndDelete()
	{
		TestGame.Start();
		Assert.True(File.Exists(SettingsFile));
		Settings.video.screenShake = false;
		Settings.Save();
		// Setting the live value back to true after saving proves that Load reads false from the
		// file.
		Settings.video.screenShake = true;
		Assert.False(Settings.Load().video.screenShake);
		Settings.Delete();
		Assert.False(File.Exists(SettingsFile));
	}

	[Fact]
	public void SettingsLoadSavesACleanFileOnAnOtherVersionOrACorruptFile()
	{
		TestGame.Start();
		Settings.video.screenShake = false;
		Settings.Save();
		Settings.video.screenShake = true;
		// The file was saved under version 1.0. Once the version is raised, Load is expected to
		// drop the saved false and return data stamped "2.0".
		Game.details.version = "2.0";
		SettingsData loaded = Settings.Load();
		Assert.True(loaded.video.screenShake);
		Assert.Equal("2.0", loaded.saveVersion);
		// A file that cannot be parsed is expected to be overwritten with a clean one.
		File.WriteAllText(SettingsFile, "not a settings file");
		Assert.Equal("2.0", Settings.Load().saveVersion);
		Assert.NotEqual("not a settings file", File.ReadAllText(SettingsFile));
	}

	[Fact]
	public void UserProfileIsSavedOnQuitAndLoadedOnTheNextStart()
	{
		Host host = TestGame.Start();
		User.details.credits = 777;
		// Quit is what writes the profile. Restart keeps Assets/User, so the next run loads the
		// profile as a new launch would.
		host.Quit();
		TestGame.Restart();
		Assert.Equal(777, User.details.credits);
		Assert.Same(GameObject.Find("_Game").GetComponent<GameScript>().user, User.userData);
		User.Delete();
		Assert.False(File.Exists(UserFile));
	}

	[Fact]
	public void UserProfileOfAnOtherVersionIsReplacedByAClean()
	{
		TestGame.Start();
		User.details.credits = 777;
		// The profile is saved while the version reads 0.9. After Restart the version is 1.0
		// again, so the saved profile is expected to be replaced, with 100 as the default credits.
		Game.details.version = "0.9";
		User.Save();
		TestGame.Restart();
		Assert.Equal(100, User.details.credits);
		Assert.Equal("1.0", User.userData.saveVersion);
	}

	[Fact]
	public void SitelockOnWebGLRedirectsFromANotAllowedDomain()
	{
		// The URL is passed to Start so that it is set after the engine reset, which clears it.
		Host host = TestGame.Start("WebGL", "https://games.example.org/game/index.html");
		Assert.Equal("RedirectScreen\n  text Text: This game is not allowed on this site.\n", host.Screen());
		Assert.Equal("http://example.com/play", Application.lastOpenedURL);
		// LOCALHOST stays locked until "localhost" is added to the allowed domains, which shows
		// that the domain match ignores case.
		Application.absoluteURL = "http://LOCALHOST/game/index.html";
		Assert.True(Sitelock.IsLocked());
		Branding.sitelockData.allowedDomains.Add("localhost");
		Assert.False(Sitelock.IsLocked());
	}

	[Fact]
	public void XformApiCallsRunOnTheStartedGame()
	{
		// The calls go through ThirdPartyApi to the XformApi selected at start, and each call
		// prints a line that is matched in the captured output.
		TestGame.Start();
		string output = Output(() =>
		{
			ThirdPartyApi.ShowLeaderboards(new Dictionary<string, object> { { "level", 1 }, { "levelName", "One" } });
			ThirdPartyApi.SubmitScore(new Dictionary<string, object> { { "score", 50 }, { "level", 1 }, { "levelName", "One" } });
			ThirdPartyApi.Track(new Dictionary<string, object> { { "event", "Test" } });
		});
		Assert.Contains("ShowLeaderboards() Level was: 1 Level name: One", output);
		Assert.Contains("SubmitScore() Score was: 50 Level was: 1 Level name: One", output);
		Assert.Contains("[XformApi] Track()", output);
	}

	// The award reaches the analytics event under the achievement's name.
	[Fact]
	public void CompletingAnAchievementWithAThirdPartyIdSendsTheAwardAndItsAnalytics()
	{
		TestGame.Start();
		AchievementData achievement = User.achievementData.achievements[0];
		achievement.thirdPartyID = 5;
		// Passing the achievement's limit as the value is expected to complete it in a single
		// update.
		string output = Output(() => Achievements.UpdateAchievement(achievement.name, achievement.limit));
		Assert.True(achievement.completed);
		Assert.Contains("[XformApi] GiveAward() AwardID was: 5", output);
		// Only the text after the GiveAward line is searched, which checks that Track is printed
		// after the award.
		Assert.Contains("[XformApi] Track()", output.Substring(output.IndexOf("GiveAward() AwardID")));
		// A direct GiveAward call must reach the API without any achievement behind it.
		output = Output(() => ThirdPartyApi.GiveAward(new Dictionary<string, object> { { "awardID", 6 } }));
		Assert.Contains("[XformApi] GiveAward() AwardID was: 6", output);
	}

	[Fact]
	public void HideUIHidesTheInterface()
	{
		Host host = TestGame.Start();
		// hideUI is read each time the screen is dumped, so switching it back brings the menu back
		// without a restart.
		Settings.video.hideUI = true;
		Assert.Equal("Interface hidden\n", host.Screen());
		Settings.video.hideUI = false;
		Assert.StartsWith("MenuPanel\n", host.Screen());
	}

	[Fact]
	public void TheCameraShakesOnlyWhenScreenShakeIsOn()
	{
		Host host = TestGame.Start();
		CameraScript camera = Cameras.Create(new GameObject("Target"));
		Cameras.Enable(camera);
		foreach (bool shake in new[] { true, false })
		{
			Settings.video.screenShake = shake;
			// For each setting, a shake of 2 is added and 0.05 seconds are run. The camera counts
			// as shaken when its local position differs from its offset, which must happen only
			// when screenShake is on.
			Cameras.AddShake(2f);
			host.Wait(0.05f);
			Assert.Equal(shake, camera.transform.localPosition != camera.offset);
		}
	}
}
