/*
 * Drives the game through a Host from TestGame.Start by clicking buttons, pressing keys, touching
 * scene objects and waiting simulated seconds. It then checks the interface's current panel, the
 * active state and Text of objects found by path under InterfaceScript.instance, and static state
 * in Mission, Players, User and Settings. Play takes a fresh game from the menu into a running
 * mission, and GameOver pauses and quits it. Tests chain these in order, and each step's wait must
 * cover the panel sequence before the next assertion.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Loading, game panel HUD, mission life cycle, results and game over panels, played from the
/// menu as the host does.
/// </summary>
public class MissionTests
{
	/// <summary>
	/// The name InterfaceScript keeps for the panel now in front; assertions compare it with panel
	/// object names such as "GamePanel".
	/// </summary>
	static string Current => InterfaceScript.instance.currentPanel;
	/// <summary>
	/// Transform.Find resolves the slash path below the interface root; a path that matches nothing
	/// returns null, so .gameObject throws and the test fails with an exception rather than an
	/// assertion.
	/// </summary>
	static GameObject UI(string aPath) => InterfaceScript.instance.transform.Find(aPath).gameObject;
	/// <summary>
	/// activeSelf reads only the object's own flag, so a child can report on while its parent panel
	/// is hidden.
	/// </summary>
	static bool On(string aPath) => UI(aPath).activeSelf;
	static string Text(string aPath) => UI(aPath).GetComponent<Text>().text;
	static GamePanel Game => UI("GamePanel").GetComponent<GamePanel>();
	/// <summary>
	/// Each VertexColorDataScript in the scene counts once; a built mission has 3 and a cleared one
	/// has 0.
	/// </summary>
	static int Blocks => Object.FindObjectsOfType<VertexColorDataScript>().Length;

	// From the menu into a running mission (the loading and get-ready sequences take about 8 s).
	static Host Play(string aPlatform = "PC", string aPlayer = "Tank_Prefab", int aLevel = 1)
	{
		Host host = TestGame.Start(aPlatform);
		// Player and level are written to User before the clicks, so the mission built by
		// MissionSelectPlayButton uses them.
		User.details.player = aPlayer;
		User.progress.lastSelectedLevel = aLevel;
		host.Click("PlayButton");
		host.Click("MissionSelectPlayButton");
		host.Wait(9);
		return host;
	}

	/// <summary>
	/// Pauses with P, quits from the pause panel, then waits 3 s so the game over panel is current
	/// when this returns.
	/// </summary>
	static void GameOver(Host aHost)
	{
		aHost.Key("P");
		aHost.Click("PauseQuitButton");
		aHost.Wait(3);
	}

	[Fact]
	public void Loading_BuildsTheMissionThenOpensTheGamePanel()
	{
		Host host = TestGame.Start();
		host.Click("PlayButton");
		host.Click("MissionSelectPlayButton");
		// No time has passed since the click, so the loading panel is still current here.
		Assert.Equal("LoadingPanel", Current);
		host.Wait(9);
		Assert.True(Mission.missionBuilt);
		Assert.Equal(3, Blocks);
		Assert.Equal("Tank_Prefab", Players.currentPlayer.name);
		// The camera's target is the player object itself, so the view follows the vehicle.
		Assert.Same(Players.currentPlayer.gameObject, Cameras.currentCameraScript.target);
		Assert.NotNull(GameObject.Find("Finishline"));
		// The enemy's RandomAudioClip output is routed to the "SFX" mixer group, and a clip is
		// already assigned.
		AudioSource enemySound = GameObject.Find("Enemy").GetComponent<RandomAudioClip>().audioSource;
		Assert.Equal("SFX", enemySound.outputAudioMixerGroup.name);
		Assert.NotNull(enemySound.clip);
		Assert.Equal("GamePanel", Current);
		Assert.False(On("LoadingPanel"));
		Assert.False(On("MissionSelectPanel"));
		Assert.True(Mission.active);
	}

	[Fact]
	public void GamePanel_ShowsLevelMissionScoreCreditsAndHearts()
	{
		Host host = Play();
		Assert.Equal("Level 1: Canyon Pass", Text("GamePanel/Information/HeaderText"));
		Assert.Equal("Mission 1", Text("GamePanel/Information/DescriptionText"));
		Assert.Equal("0", Text("GamePanel/Score"));
		Assert.Equal(User.details.credits + "©", Text("GamePanel/Credits"));
		// With the starting lives and maxLives, slot 3 shows a heart and an empty frame while slot
		// 4 shows neither.
		Assert.True(On("GamePanel/Hearts/Heart3") && On("GamePanel/Hearts/Empty3"));
		Assert.False(On("GamePanel/Hearts/Heart4") || On("GamePanel/Hearts/Empty4"));
		// The HUD follows these fields on its next update: with lives 1 and maxLives 4, Heart1 and
		// Empty4 are on, and Heart2 and Empty5 are off.
		Players.currentPlayer.lives = 1;
		Players.currentPlayer.maxLives = 4;
		host.Wait(0.1f);
		Assert.True(On("GamePanel/Hearts/Heart1") && On("GamePanel/Hearts/Empty4"));
		Assert.False(On("GamePanel/Hearts/Heart2") || On("GamePanel/Hearts/Empty5"));
	}

	[Fact]
	public void GamePanel_ShowsNoneHeldAndActiveSpecialAttack()
	{
		Host host = Play();
		string icon = "GamePanel/SpecialAttack/SpecialAttackIcon", ready = "GamePanel/SpecialAttack/SpecialAttackActivateText", active = "GamePanel/SpecialAttack/SpecialAttackActiveText";
		Assert.False(On(icon) || On(ready) || On(active));
		PlayerScript player = Players.currentPlayer;
		player.specialAttack = SpecialAttacks.Types.Troops;
		host.Wait(0.1f);
		// Holding Troops without using it shows the icon with the "PickUpT" sprite and the ready
		// text, but not the active text.
		Assert.True(On(icon) && On(ready) && !On(active));
		Assert.Same(InterfaceScript.instance.GetSprite("PickUpT"), UI(icon).GetComponent<Image>().sprite);
		Assert.Equal("Special attack ready", Text(ready));
		player.specialActive = true;
		player.activeSpecialAttack = SpecialAttacks.Types.Shield;
		player.specialAttackAmount = 5;
		host.Wait(0.1f);
		Assert.True(On(active) && !On(icon) && !On(ready));
		// Shield's amount is printed as seconds ("[5s]"), while Air strike's is printed as a bare
		// count ("[3]").
		Assert.Equal("Shield\n[5s]", Text(active));
		player.activeSpecialAttack = SpecialAttacks.Types.AirStrike;
		player.specialAttackAmount = 3;
		host.Wait(0.1f);
		Assert.Equal("Air strike\n[3]", Text(active));
	}

	[Fact]
	public void GamePanel_PickUpsUpdateTheHudAndOnlyOtherTypesShowThePopup()
	{
		Host host = Play();
		PlayerScript player = Players.currentPlayer;
		// The expected total is taken before the pickup, so the credits pickup must add exactly 5.
		int credits = User.details.credits + 5;
		host.Touch("PickUpScore");
		Assert.Equal(10, player.score);
		Assert.Equal("10", Text("GamePanel/Score"));
		host.Touch("PickUpCredits");
		Assert.Equal(credits, User.details.credits);
		Assert.Equal(credits + "©", Text("GamePanel/Credits"));
		// Score and credits pickups update the HUD without the popup; the lives pickup below shows
		// it.
		Assert.False(On("GamePanel/PickUp"));
		player.lives = 1;
		host.Touch("PickUpLives");
		Assert.Equal(2, player.lives);
		Assert.True(On("GamePanel/Hearts/Heart2"));
		Assert.True(On("GamePanel/PickUp"));
		Assert.Equal("Small repair", Text("GamePanel/PickUp/HeaderText"));
	}

	[Fact]
	public void GamePanel_TimeCountsAndPauseResumeKeepsTheRun()
	{
		Host host = Play();
		GamePanel game = Game;
		// timeInt counts milliseconds, so one simulated second adds between 900 and 1000, which
		// allows for frame stepping.
		int time = game.timeInt;
		host.Wait(1);
		Assert.InRange(game.timeInt - time, 900, 1000);
		host.Touch("PickUpScore");
		host.Key("P");
		Assert.Equal("PausePanel", Current);
		// Pausing stops time with timeScale 0 and hides the game panel.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(On("GamePanel"));
		time = game.timeInt;
		host.Click("PauseResumeButton");
		Assert.Equal("GamePanel", Current);
		Assert.Equal(1f, Time.timeScale);
		// On resume the timer keeps its value instead of restarting, and the score from before the
		// pause stays.
		Assert.True(game.timeInt >= time);
		Assert.Equal("10", Text("GamePanel/Score"));
	}

	[Fact]
	public void GamePanel_TutorialOnlyOnLevel1Mission1LowersTheMusic()
	{
		Host host = Play(aLevel: 2);
		host.Wait(3);
		Assert.False(Game.showTutorial || On("GamePanel/Tutorial"));
		// Without the tutorial, music volume stays at 0.
		Assert.Equal(0f, Settings.audio.musicVolume);
		// Play starts a new game, so this second run is level 1, mission 1.
		host = Play();
		host.Wait(3);
		Assert.True(On("GamePanel/Tutorial/Header"));
		Assert.False(On("GamePanel/GamePauseButton"));
		// The tutorial raises music to 0.1 and hides the pause button while it runs.
		Assert.Equal(0.1f, Settings.audio.musicVolume);
		// A pause gives the music back, and the cut-off tutorial starts again on resume.
		host.Key("P");
		Assert.Equal(0f, Settings.audio.musicVolume);
		host.Click("PauseResumeButton");
		Assert.True(On("GamePanel/Tutorial/Header"));
		Assert.Equal(0.1f, Settings.audio.musicVolume);
		// After 21 more seconds the tutorial is gone, the pause button is back and music returns
		// to 0.
		host.Wait(21);
		Assert.False(On("GamePanel/Tutorial"));
		Assert.True(On("GamePanel/GamePauseButton"));
		Assert.Equal(0f, Settings.audio.musicVolume);
	}

	// 160 units at 15 per second is 10.67 s; the milliseconds are kept, and a run
	// of 10.3 s earns the time medal.
	[Fact]
	public void GamePanel_TimeToBeatKeepsMilliseconds()
	{
		Host host = Play(aPlayer: "Jeep_Prefab");
		GamePanel game = Game;
		Assert.Equal(160f, game.distanceToFinish);
		// The division truncates to whole milliseconds: 160 / 15 × 1000 = 10666.67, which becomes
		// 10666.
		Assert.Equal((int)(game.distanceToFinish / 15f * 1000), game.timeToBeatInt);
		Assert.Equal(10666, game.timeToBeatInt);
		// Steps of 0.1 s stop the run just after 10.3 s, under the 10666 ms to beat.
		while (game.timeInt < 10300)
		{
			host.Wait(0.1f);
		}
		host.Touch("Finishline");
		host.Wait(6);
		Assert.True(On("ResultsPanel/Time/Medal"));
		// Both times are shown as minutes and whole seconds, so 10.3 s and 10.666 s both read
		// "0:10".
		Assert.Equal("0:10 / 0:10", Text("ResultsPanel/Time/ValueText"));
	}

	[Fact]
	public void Mission_RetryFromMissionScriptClearsTheBuild()
	{
		Host host = Play();
		PlayerScript player = Players.currentPlayer;
		// Retry is called on MissionScript directly, without going through the pause panel.
		MissionScript.instance.Retry();
		host.Wait(0.1f);
		Assert.False(Mission.missionBuilt || Mission.active);
		// Unity's == treats a destroyed object as null, which Assert.Null would not detect.
		Assert.True(player == null);
		Assert.Empty(Players.allPlayers);
		Assert.Empty(Cameras.allCameras);
		Assert.Equal(0, Blocks);
		Assert.Null(GameObject.Find("Finishline"));
	}

	[Fact]
	public void Mission_PauseRetryRebuildsThroughTheLoadingPanel()
	{
		Host host = Play();
		host.Touch("PickUpScore");
		PlayerScript player = Players.currentPlayer;
		host.Key("P");
		host.Click("PauseRetryButton");
		Assert.Equal("LoadingPanel", Current);
		Assert.Equal(1f, Time.timeScale);
		host.Wait(9);
		Assert.Equal("GamePanel", Current);
		Assert.True(Mission.active);
		// A new player object is built, and Single confirms the old one is no longer in
		// allPlayers.
		Assert.NotSame(player, Players.currentPlayer);
		Assert.Single(Players.allPlayers);
		Assert.Equal(3, Blocks);
		Assert.Equal("0", Text("GamePanel/Score"));
	}

	[Fact]
	public void Mission_FinishCompletesOnlyForThePlayerAndScriptsMirror()
	{
		Host host = Play();
		Assert.Same(Level.currentLevel, LevelScript.instance.currentLevel);
		// A fresh MissionData is assigned, and after one frame MissionScript.currentMission refers
		// to the same instance.
		Mission.currentMissionData = new MissionData();
		host.Wait(0.1f);
		Assert.Same(Mission.currentMissionData, MissionScript.instance.currentMission);
		GameObject finish = GameObject.Find("Finishline");
		// The enemy's collider is sent to the finish line's trigger, so a non-player entering it
		// leaves the mission running.
		finish.SendMessage("OnTriggerEnter", GameObject.Find("Enemy").GetComponent<BoxCollider>());
		host.Wait(0.1f);
		Assert.Equal("GamePanel", Current);
		Assert.True(finish.activeSelf && Mission.active);
		// The player's touch switches to the results panel at once and deactivates the finish
		// line.
		host.Touch("Finishline");
		Assert.Equal("ResultsPanel", Current);
		Assert.False(On("GamePanel") || finish.activeSelf || Mission.active);
	}

	// Enemies all killed and full health earn medals, a run over the 16 s to beat does not; the score
	// is stored once.
	[Fact]
	public void Results_MedalsAddTheBonusAndTheScoreIsStored()
	{
		Host host = Play();
		PlayerScript player = Players.currentPlayer;
		host.Touch("PickUpScore");
		// Setting kills to the number of enemies built earns the enemies medal.
		player.enemiesKilled = Mission.enemiesBuilt;
		// Waiting 17 s takes the run past the 16 s to beat, so the time medal is withheld.
		host.Wait(17);
		host.Touch("Finishline");
		host.Wait(6);
		Assert.True(On("ResultsPanel/Enemies/Medal") && On("ResultsPanel/Health/Medal"));
		Assert.False(On("ResultsPanel/Time/Medal"));
		Assert.Equal("4 / 4", Text("ResultsPanel/Enemies/ValueText"));
		// 210 is the 10 from the pickup plus 200 of bonus for the two medals earned.
		Assert.Equal(210, player.score);
		Assert.Equal("210", Text("ResultsPanel/Score"));
		Assert.Equal(210, User.progress.score);
		host.Click("ResultsNextButton");
		Assert.Equal("MissionSelectPanel", Current);
		// Back from mission select goes to the menu, not to the results again.
		host.Click("MissionSelectBackButton");
		// Eight seconds lets the return to the menu finish; the stored score is still 210, so it
		// was not added twice.
		host.Wait(8);
		Assert.Equal("MenuPanel", Current);
		Assert.False(On("ResultsPanel"));
		Assert.Equal(210, User.progress.score);
	}

	[Fact]
	public void GameOver_ShowsScoreGivesGiftSubmitsAndGetsPlayer()
	{
		Host host = Play();
		host.Touch("PickUpScore");
		GameOver(host);
		Assert.Equal("GameOverPanel", Current);
		Assert.Empty(Players.allPlayers);
		Assert.Equal("10", Text("GameOverPanel/Score"));
		// On the first game over, the stored score and the best score both equal the run's 10.
		Assert.Equal(10, User.progress.score);
		Assert.Equal(10, User.progress.bestScore);
		int credits = User.details.credits;
		host.Click("FreeGiftButton");
		// The gift amount is read from the panel itself, so the expected credits follow whatever
		// giftCredits holds.
		credits += UI("GameOverPanel").GetComponent<GameOverPanel>().giftCredits;
		Assert.Equal(credits, User.details.credits);
		Assert.Equal(credits + "©", Text("GameOverPanel/Credits"));
		// Each offer that is used swaps its button for a matching "Done" object.
		Assert.True(On("GameOverPanel/FreeGiftDone") && !On("GameOverPanel/FreeGift"));
		host.Click("SubmitScoreButton");
		Assert.True(On("GameOverPanel/SubmitScoreDone") && !On("GameOverPanel/SubmitScore"));
		host.Click("GetPlayerButton");
		Assert.Equal("NewPlayerPanel", Current);
		Assert.False(On("GameOverPanel"));
	}

	// The buttons lead back into play; the best score stays on a lower score; the gift comes on the
	// 1st and 4th game over only. With the sequence run once, later game overs show at once.
	[Fact]
	public void GameOver_ButtonsNavigateBestScoreKeptGiftEveryThird()
	{
		Host host = Play();
		// Set before any game over, so every game over in this test skips the panel's intro
		// sequence.
		UI("GameOverPanel").GetComponent<GameOverPanel>().sequenceRunOnce = true;
		host.Touch("PickUpScore");
		GameOver(host);
		Assert.True(On("GameOverPanel/FreeGift"));
		host.Click("GameOverPlayButton");
		Assert.Equal("LoadingPanel", Current);
		host.Wait(9);
		Assert.Equal("GamePanel", Current);
		GameOver(host);
		Assert.True(On("GameOverPanel/Score") && On("GameOverPanel/SubmitScore"));
		// The second run scored 0, so the stored score drops to 0 while the best score keeps 10.
		Assert.Equal(0, User.progress.score);
		Assert.Equal(10, User.progress.bestScore);
		Assert.False(On("GameOverPanel/FreeGift"));
		host.Click("GameOverMissionSelectButton");
		Assert.Equal("MissionSelectPanel", Current);
		host.Click("MissionSelectPlayButton");
		host.Wait(9);
		GameOver(host);
		Assert.False(On("GameOverPanel/FreeGift"));
		// Quitting from game over returns to the menu; the next run starts there from PlayButton.
		host.Click("GameOverQuitButton");
		Assert.Equal("MenuPanel", Current);
		host.Click("PlayButton");
		host.Click("MissionSelectPlayButton");
		host.Wait(9);
		GameOver(host);
		Assert.True(On("GameOverPanel/FreeGift"));
	}

	[Fact]
	public void GameOver_WatchVideoWithoutAdServiceOpensAdvertisementPanel()
	{
		Host host = Play();
		GameOver(host);
		// Watching a video adds 100 credits; the expected total is taken before the click.
		int credits = User.details.credits + 100;
		host.Click("WatchVideoButton");
		// On PC the click opens the in-game AdvertisementPanel, and the credits and "Done" state
		// are already applied.
		Assert.Equal("AdvertisementPanel", Current);
		Assert.Equal(credits, User.details.credits);
		Assert.Equal(credits + "©", Text("GameOverPanel/Credits"));
		Assert.True(On("GameOverPanel/WatchVideoDone") && !On("GameOverPanel/WatchVideo"));
	}

	[Fact]
	public void GameOver_WatchVideoWithAdServiceGrantsThroughTheAd()
	{
		// With the "Android" platform the click grants through the ad, and the game over panel
		// stays current.
		Host host = Play("Android");
		GameOver(host);
		int credits = User.details.credits + 100;
		host.Click("WatchVideoButton");
		Assert.Equal("GameOverPanel", Current);
		Assert.Equal(credits, User.details.credits);
		Assert.Equal(credits + "©", Text("GameOverPanel/Credits"));
		Assert.True(On("GameOverPanel/WatchVideoDone") && !On("GameOverPanel/WatchVideo"));
	}
}
