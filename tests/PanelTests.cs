/*
 * Tests the menu panels, notifications, fades, the advertisement, player buying and small UI
 * effects by clicking through a Host and waiting simulated time. Assertions read the interface
 * state directly through UI, Shown and Current, or read host.Screen(), a text dump with lines such
 * as "text Path: value" and "button Name: label" that also shows which buttons are present.
 * GameOver plays a mission and quits it, so tests that need the game over offers start from that
 * panel. Timings are checked by waiting just before and just after an expected change.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu panels, overlays and UI effects, driven through the host's scene with clicks.
/// </summary>
public class PanelTests
{
	/// <summary>
	/// Returns the Transform rather than the GameObject, so callers can cast it, such as to
	/// RectTransform for the loading bar.
	/// </summary>
	static Transform UI(string aPath)
	{
		return InterfaceScript.instance.transform.Find(aPath);
	}

	static bool Shown(string aPanel)
	{
		return UI(aPanel).gameObject.activeSelf;
	}

	static string Current()
	{
		return InterfaceScript.instance.currentPanel;
	}

	// Plays a mission, pauses and quits it: the game over panel with its offers.
	static Host GameOver()
	{
		Host host = TestGame.Start();
		host.Click("PlayButton");
		host.Click("MissionSelectPlayButton");
		// Twelve seconds covers loading and get-ready before the pause key is pressed.
		host.Wait(12f);
		host.Key("P");
		host.Click("PauseQuitButton");
		host.Wait(3f);
		return host;
	}

	[Fact]
	public void AchievementsPanelListsARowPerAchievementAndGoesBack()
	{
		Host host = TestGame.Start();
		// PackRat is updated before the panel opens, so the first row shows it as reached.
		Achievements.UpdateAchievement(new[] { "PackRat" });
		host.Click("AchievementsButton");
		host.Wait(0.1f);
		Transform rows = GameObject.Find("Achievements").transform;
		// The panel creates one row child per achievement in User.achievementData.
		Assert.Equal(User.achievementData.achievements.Count, rows.childCount);
		Assert.Equal("PACK RAT", rows.Find("Achievement1/TextBackground/HeaderText").GetComponent<Text>().text);
		Assert.Equal("Get 1 new vehicle.", rows.Find("Achievement1/TextBackground/DescriptionText").GetComponent<Text>().text);
		Assert.Equal("Progress: 1 / 1", rows.Find("Achievement1/TextBackground/ProgressText").GetComponent<Text>().text);
		Assert.Equal("Progress: 0 / 2", rows.Find("Achievement2/TextBackground/ProgressText").GetComponent<Text>().text);
		// A reached achievement's icon is white, and an unreached one (row 2, progress 0 / 2) is
		// black.
		Assert.Equal(Color.white, rows.Find("Achievement1/IconBackground/Icon").GetComponent<Image>().color);
		Assert.Equal(Color.black, rows.Find("Achievement2/IconBackground/Icon").GetComponent<Image>().color);
		// The third row sits at y -200 in the list's local space.
		Assert.Equal(-200f, rows.Find("Achievement3").localPosition.y);
		host.Click("AchievementsBackButton");
		Assert.Equal("MenuPanel", Current());
		Assert.True(Shown("MenuPanel"));
		Assert.False(Shown("AchievementsPanel"));
	}

	[Fact]
	public void AchievementsPanelReopenedRebuildsRowsWithoutDoubling()
	{
		Host host = TestGame.Start();
		host.Click("AchievementsButton");
		host.Wait(0.1f);
		host.Click("AchievementsBackButton");
		// Progress changes between two openings; the second opening must replace the rows, not add
		// to them, so the child count still matches.
		Achievements.UpdateAchievement(new[] { "PackRat" });
		host.Click("AchievementsButton");
		host.Wait(0.1f);
		Transform rows = GameObject.Find("Achievements").transform;
		Assert.Equal(User.achievementData.achievements.Count, rows.childCount);
		Assert.Equal("Progress: 1 / 1", rows.Find("Achievement1/TextBackground/ProgressText").GetComponent<Text>().text);
	}

	[Fact]
	public void AchievementsScrollbarHidesOnPortraitMobileScreens()
	{
		Host host = TestGame.Start("Android");
		host.Click("AchievementsButton");
		// The screen size is changed after the panel opens, and one frame is waited so the
		// scrollbar can react: portrait hides it and landscape shows it again.
		Screen.width = 720;
		Screen.height = 1280;
		host.Wait(0.1f);
		Assert.False(UI("AchievementsPanel/AchievementsContainer/Scrollbar").gameObject.activeSelf);
		Screen.width = 1280;
		Screen.height = 720;
		host.Wait(0.1f);
		Assert.True(UI("AchievementsPanel/AchievementsContainer/Scrollbar").gameObject.activeSelf);
	}

	[Fact]
	public void NotificationShowsTheAchievementThenHidesItself()
	{
		Host host = TestGame.Start();
		// The type picks the notice's layout and "1" selects the achievement; the menu stays the
		// current panel underneath.
		InterfaceScript.instance.DisplayNotification("AchievementUnlocked", "1");
		host.Wait(0.1f);
		string screen = host.Screen();
		Assert.Contains("text AchievementUnlocked/Header: ACHIEVEMENT UNLOCKED: PACK RAT", screen);
		Assert.Contains("text AchievementUnlocked/Description: Get 1 new vehicle.", screen);
		Assert.Equal("MenuPanel", Current());
		// The notice is still up at 3.3 s and gone by 3.6 s, so it hides itself between the two.
		host.Wait(3.2f);
		Assert.True(Shown("NotificationPanel"));
		host.Wait(0.3f);
		Assert.False(Shown("NotificationPanel"));
	}

	// An unknown type warns and changes nothing: the notice already up stays, on its own timer.
	[Fact]
	public void NotificationOfUnknownTypeKeepsTheShownNotice()
	{
		Host host = TestGame.Start();
		InterfaceScript.instance.DisplayNotification("AchievementUnlocked", "1");
		host.Wait(1f);
		// Arrives 1 s into the first notice; at 3.3 s the first notice is still shown and by 3.6 s
		// it is hidden, so its timer did not restart.
		InterfaceScript.instance.DisplayNotification("NoSuchType", "2");
		host.Wait(2.3f);
		Assert.Contains("AchievementUnlocked/Header: ACHIEVEMENT UNLOCKED: PACK RAT", host.Screen());
		host.Wait(0.3f);
		Assert.False(Shown("NotificationPanel"));
	}

	[Fact]
	public void AdvertisementCountsDownToItsCloseButton()
	{
		Host host = GameOver();
		host.Click("WatchVideoButton");
		Assert.Equal("AdvertisementPanel", Current());
		host.Wait(0.1f);
		// The skip label counts whole seconds down: "Skip 5s" at 0.1 s and "Skip 4s" at 1.1 s,
		// with no close button yet.
		Assert.Contains("button AdvertisementSkipInSecondsButton: Skip 5s", host.Screen());
		host.Wait(1f);
		Assert.Contains("button AdvertisementSkipInSecondsButton: Skip 4s", host.Screen());
		Assert.DoesNotContain("AdvertisementCloseButton", host.Screen());
		// Clicking the ad opens its link, checked through Application.lastOpenedURL.
		host.Click("AdvertisementButton");
		Assert.Equal("http://example.com/advertisement", Application.lastOpenedURL);
		// By about 5.3 s the countdown has ended, and the close button replaces the skip button.
		host.Wait(4.2f);
		Assert.Contains("button AdvertisementCloseButton", host.Screen());
		Assert.DoesNotContain("AdvertisementSkipInSecondsButton", host.Screen());
		host.Click("AdvertisementCloseButton");
		Assert.False(Shown("AdvertisementPanel"));
		Assert.Equal("GameOverPanel", Current());
		host.Click("GameOverQuitButton");
		// The menu's branding button opens a different link.
		host.Click("BrandingButton");
		Assert.Equal("http://example.com", Application.lastOpenedURL);
	}

	[Fact]
	public void FadeShowsTheFadeThenHidesThePanelAfterItsDuration()
	{
		Host host = TestGame.Start();
		// The named child is active at once; the panel is still shown at 0.4 s and hidden by 0.6
		// s.
		InterfaceScript.instance.fade.Fade("WhiteFlash");
		Assert.True(UI("FadePanel/WhiteFlash").gameObject.activeInHierarchy);
		host.Wait(0.4f);
		Assert.True(Shown("FadePanel"));
		host.Wait(0.2f);
		Assert.False(Shown("FadePanel"));
	}

	[Fact]
	public void FadeOfUnknownNameHidesThePanel()
	{
		Host host = TestGame.Start();
		InterfaceScript.instance.fade.Fade("WhiteFlash");
		host.Wait(0.1f);
		// An unknown name hides the panel immediately, cutting off the flash already running.
		InterfaceScript.instance.fade.Fade("NoSuchFade");
		Assert.False(Shown("FadePanel"));
	}

	[Fact]
	public void NewPlayerPanelSellsAnUnownedPlayerToPlayWith()
	{
		Host host = GameOver();
		host.Click("GetPlayerButton");
		Assert.Equal("NewPlayerPanel", Current());
		// Seven seconds covers the panel's sequence before the get button is used.
		host.Wait(7f);
		host.Click("NewPlayerGetButton");
		string name = UI("NewPlayerPanel").GetComponent<NewPlayerPanel>().newPlayerName;
		Assert.NotEqual("Tank", name);
		// Getting the player leaves 0 credits, adds it after "Tank" in owned order, and counts 1
		// toward PackRat.
		Assert.Equal(0, User.details.credits);
		Assert.Equal(new[] { "Tank", name }, User.progress.playersOwned);
		Assert.Equal(1, Achievements.GetAchievement("PackRat").progress);
		Assert.Contains("text NewPlayerInformation/HeaderText: " + name, host.Screen());
		host.Click("NewPlayerPlayButton");
		// Playing stores the name with "_Prefab" appended and goes straight to loading.
		Assert.Equal(name + "_Prefab", User.details.player);
		Assert.Equal("LoadingPanel", Current());
	}

	[Fact]
	public void NewPlayerPanelWithEveryPlayerOwnedGrantsSavedBonusCredits()
	{
		Host host = TestGame.Start();
		// With Tank already owned, adding these three means every player is owned.
		User.progress.playersOwned.AddRange(new[] { "Jeep", "Truck", "Buggy" });
		InterfaceScript.instance.SetPanelActive("NewPlayerPanel", true);
		host.Wait(7f);
		host.Click("NewPlayerGetButton");
		// With nothing left to get, the panel grants 300 credits instead, and User.Load shows that
		// the amount was saved.
		Assert.Equal(300, User.details.credits);
		Assert.Equal(300, User.Load().details.credits);
		Assert.Equal(4, User.progress.playersOwned.Count);
		host.Click("NewPlayerPlayButton");
		// The selected player stays Tank_Prefab because no new player was given.
		Assert.Equal("Tank_Prefab", User.details.player);
		Assert.Equal("LoadingPanel", Current());
	}

	[Fact]
	public void MenuOptionsMuteAndOpenHelp()
	{
		Host host = TestGame.Start();
		host.Click("LeaderboardsButton");
		// Muting sets Audio.allMuted and the saved setting, and swaps the off button for the on
		// button.
		host.Click("AudioToggleOffButton");
		Assert.True(Audio.allMuted);
		Assert.True(Settings.audio.mute);
		Assert.True(Settings.Load().audio.mute);
		Assert.Contains("button OptionsButtons/AudioToggleOnButton", host.Screen());
		Assert.DoesNotContain("AudioToggleOffButton", host.Screen());
		host.Click("AudioToggleOnButton");
		Assert.False(Audio.allMuted);
		host.Click("HelpButton");
		Assert.Equal("HelpPanel", Current());
		Assert.False(Shown("MenuPanel"));
		host.Click("HelpBackButton");
		Assert.Equal("MenuPanel", Current());
	}

	[Fact]
	public void SettingsOptionsSetQualityAndFullscreen()
	{
		Host host = TestGame.Start();
		host.Click("SettingsButton");
		host.Click("QualityToggleOffButton");
		Assert.Equal(GraphicsData.Qualities.Low, Settings.graphics.quality);
		// Low quality maps to quality level 0, and the on toggle selects the last entry of
		// QualitySettings.names.
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(GraphicsData.Qualities.Low, Settings.Load().graphics.quality);
		host.Click("QualityToggleOnButton");
		Assert.Equal(QualitySettings.names.Length - 1, QualitySettings.GetQualityLevel());
		host.Click("FullscreenToggleOnButton");
		Assert.True(Screen.fullScreen);
		host.Click("FullscreenToggleOffButton");
		Assert.False(Screen.fullScreen);
	}

	[Fact]
	public void SettingsOnMobileHideTheFullscreenToggles()
	{
		Host host = TestGame.Start("Android");
		host.Click("SettingsButton");
		string screen = host.Screen();
		Assert.Contains("QualityToggleOffButton", screen);
		// On mobile neither fullscreen toggle appears in the screen dump.
		Assert.DoesNotContain("Fullscreen", screen);
	}

	[Fact]
	public void PlayerSelectBuysTheNextPlayerAndPlaysIt()
	{
		Host host = TestGame.Start();
		host.Click("PlayerSelectButton");
		// Each half-second wait lets the player row move to the newly centred entry.
		host.Wait(0.5f);
		host.Click("PlayerNextButton");
		host.Wait(0.5f);
		Assert.Contains("text Player/PlayerHeaderText: Jeep", host.Screen());
		host.Click("PlayerSelectBuyButton");
		host.Wait(0.5f);
		// Buying the Jeep for 50 leaves 50, so the game started with 100 credits; "2 / 4" counts
		// the players owned.
		Assert.Equal(50, User.details.credits);
		Assert.Equal(new[] { "Tank", "Jeep" }, User.progress.playersOwned);
		Assert.Contains("text Amount: 2 / 4", host.Screen());
		host.Click("PlayerSelectPlayButton");
		Assert.Equal("Jeep_Prefab", User.details.player);
		Assert.Equal("MenuPanel", Current());
	}

	// Next and previous clamp at both ends; the centred player shows play, buy or cannot-buy.
	[Fact]
	public void PlayerSelectStepsWithinTheRowAndOffersByOwnershipAndCredits()
	{
		Host host = TestGame.Start();
		host.Click("PlayerSelectButton");
		host.Wait(0.5f);
		Assert.Contains("button PlayerSelectPlayButton", host.Screen());
		// Previous on the first player (Tank) stays on it, so one Next lands on the Jeep.
		host.Click("PlayerPreviousButton");
		host.Click("PlayerNextButton");
		host.Wait(0.5f);
		Assert.Contains("button PlayerSelectBuyButton: Buy 50", host.Screen());
		host.Click("PlayerNextButton");
		host.Click("PlayerNextButton");
		host.Wait(0.5f);
		string screen = host.Screen();
		Assert.Contains("text Player/PlayerHeaderText: Buggy", screen);
		// With 100 credits the Buggy's 250 cannot be paid, so the cannot-buy button shows its
		// price and no play button appears.
		Assert.Contains("button PlayerSelectCannotBuyButton: 250", screen);
		Assert.DoesNotContain("PlayerSelectPlayButton", screen);
		// Next on the last player stays on the Buggy, so Previous lands on the Truck; the row
		// order is Tank, Jeep, Truck, Buggy.
		host.Click("PlayerNextButton");
		host.Click("PlayerPreviousButton");
		host.Wait(0.5f);
		Assert.Contains("text Player/PlayerHeaderText: Truck", host.Screen());
	}

	[Fact]
	public void ScrollingMovesTheMenuBackground()
	{
		Host host = TestGame.Start();
		RawImage background = UI("MenuPanel/Background").GetComponent<RawImage>();
		float x = background.uvRect.x;
		host.Wait(1f);
		// The background texture scrolls about 10 uv units per second along x only.
		Assert.InRange(background.uvRect.x - x, 9.8f, 10.2f);
		Assert.Equal(0f, background.uvRect.y);
	}

	[Fact]
	public void ButtonBlinkSwapsThePlayButtonSpriteEverySecond()
	{
		Host host = TestGame.Start();
		Image play = UI("MenuPanel/PlayButton").GetComponent<Image>();
		// The sprite starts as "PlayButton" and swaps every second.
		Assert.Equal("PlayButton", play.sprite.name);
		host.Wait(1f);
		Assert.Equal("ButtonBlink", play.sprite.name);
		host.Wait(1f);
		Assert.Equal("PlayButton", play.sprite.name);
	}

	[Fact]
	public void XGradientColoursTheMenuTitleFromBottomToTop()
	{
		TestGame.Start();
		Text title = UI("MenuPanel/Title").GetComponent<Text>();
		foreach (UIVertex vertex in title.vertices)
		{
			// Each vertex colour depends only on its height: black below y 0, white at or above
			// it.
			Color32 expected = vertex.position.y < 0 ? new Color32(0, 0, 0, 255) : new Color32(255, 255, 255, 255);
			Assert.Equal(expected, vertex.color);
		}
	}

	// The loading bar fills from 0 to 400 while the loading label shows.
	[Fact]
	public void XTweenWidthTweensTheLoadingBar()
	{
		Host host = TestGame.Start();
		RectTransform bar = (RectTransform)UI("LoadingPanel/Label/Bar");
		host.Click("PlayButton");
		host.Click("MissionSelectPlayButton");
		host.Wait(2f);
		// Two seconds after the click the bar is partway, between 180 and 220 wide; by 3.5 s it
		// has reached its full 400 × 100 size.
		Assert.InRange(bar.sizeDelta.x, 180f, 220f);
		host.Wait(1.5f);
		Assert.Equal(new Vector2(400f, 100f), bar.sizeDelta);
	}

	[Fact]
	public void XLocalizeGivesTheMenuTitleItsText()
	{
		TestGame.Start();
		// The title's text is set through localization as soon as the game starts, without any
		// wait.
		Assert.Equal("Menu", UI("MenuPanel/Title").GetComponent<Text>().text);
	}
}
