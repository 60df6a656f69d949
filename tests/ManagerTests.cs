// Static managers: Achievements, Ambient and VertexBake, Audio, Block and BlockData, Cameras.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace ManagerTests
{
	/// <summary>
	/// Tests for the game's static managers, where every test begins with TestGame.Start and uses
	/// the returned Host to advance simulated time with Wait and to read screen text with Screen.
	/// Tests change shared static state such as User.achievementData, Campaign.campaignData or
	/// Settings.video, call a manager and assert on its result. Many assert only after waiting one
	/// EngineLoop.frameTime, so that destroyed objects and per-frame scripts have taken effect. The
	/// vertex-colour test deletes the file it saves in a finally block.
	/// </summary>
	public class AchievementTests
	{
		[Fact]
		public void UpdateCompletesAtLimitNotifiesAndThenStops()
		{
			Host host = TestGame.Start();
			// Collector stays incomplete after one update and completes once the array form adds
			// one per entry. The later single update must leave progress at 2, so a completed
			// achievement stops counting.
			Achievements.UpdateAchievement("Collector");
			Assert.False(Achievements.IsAchievementCompleted("Collector"));
			Achievements.UpdateAchievement(new[] { "Collector", "Collector" });
			Assert.True(Achievements.IsAchievementCompleted("Collector"));
			// The unlock notice is expected on screen, with the name in upper case.
			Assert.Contains("ACHIEVEMENT UNLOCKED: COLLECTOR", host.Screen());
			Achievements.UpdateAchievement("Collector");
			Assert.Equal(2, Achievements.GetAchievement("Collector").progress);
			AchievementData packRat = User.achievementData.achievements.Find(a => a.name == "PackRat");
			// A trailing carriage return and line feed on the stored name must not stop a lookup
			// by the plain name: the update completes that entry, and GetAchievement returns the
			// same object.
			packRat.name = "PackRat\r\n";
			Achievements.UpdateAchievement("PackRat");
			Assert.True(Achievements.IsAchievementCompleted("PackRat"));
			Assert.Same(packRat, Achievements.GetAchievement("PackRat"));
		}

		[Fact]
		public void SetMovesProgressOnlyInTheChosenDirection()
		{
			TestGame.Start();
			AchievementData money = Achievements.GetAchievement("MoneyMan");
			// Without a mode, SetAchievement only raises progress, so 100 after 300 is ignored.
			// SetModeLimit.Smaller only lowers it, so 500 is ignored and 100 is taken.
			Achievements.SetAchievement("MoneyMan", 300);
			Achievements.SetAchievement("MoneyMan", 100);
			Assert.Equal(300, money.progress);
			Achievements.SetAchievement(new[] { "MoneyMan" }, 500, Achievements.SetModeLimit.Smaller);
			Assert.Equal(300, money.progress);
			Achievements.SetAchievement(new[] { "MoneyMan" }, 100, Achievements.SetModeLimit.Smaller);
			Assert.Equal(100, money.progress);
			// 1000 equals the MoneyMan limit asserted in the next test, which is what completes it
			// here.
			Achievements.SetAchievement("MoneyMan", 1000);
			Assert.True(money.completed);
		}

		[Fact]
		public void NewReplacesDataOnUserAndGameAndDefaultListFillsItFromLocalization()
		{
			TestGame.Start();
			// New installs one empty data object on both User and the GameScript of the _Game
			// object.
			UserAchievementData data = Achievements.New("Fresh");
			Assert.Same(data, User.achievementData);
			Assert.Same(data, GameObject.Find("_Game").GetComponent<GameScript>().user.achievementData);
			Assert.Empty(data.achievements);
			// DefaultAchievementList fills that same object in place. The spaced name Pack Rat
			// finds nothing, so entries are keyed by the unspaced name.
			Achievements.DefaultAchievementList();
			Assert.Equal(23, data.achievements.Count);
			Assert.Equal(1, Achievements.GetAchievement("PackRat").limit);
			Assert.Equal(1000, Achievements.GetAchievement("MoneyMan").limit);
			Assert.Equal(5, Achievements.GetAchievement("MedalOfHonor").limit);
			Assert.Equal(1, Achievements.GetAchievement("Achievement8").limit);
			Assert.Null(Achievements.GetAchievement("Pack Rat"));
		}

		[Fact]
		public void CheatLeavesEachOneStepShort()
		{
			TestGame.Start();
			// Each entry is expected at limit - 1 and incomplete (MoneyMan at 999 of 1000), so one
			// more update completes it.
			Achievements.CheatNearlyAllAchievements();
			foreach (AchievementData achievement in User.achievementData.achievements)
			{
				Assert.Equal(achievement.limit - 1, achievement.progress);
				Assert.False(achievement.completed);
			}
			Achievements.UpdateAchievement("MoneyMan");
			Assert.True(Achievements.IsAchievementCompleted("MoneyMan"));
		}

		[Fact]
		public void SwitchesTurnOffUpdatesAndNotifications()
		{
			Host host = TestGame.Start();
			// With notifications off, completion is still recorded, but no NotificationPanel
			// appears.
			User.achievementData.achievementCompleteNotification = false;
			Achievements.UpdateAchievement("PackRat");
			Assert.True(Achievements.IsAchievementCompleted("PackRat"));
			Assert.DoesNotContain("NotificationPanel", host.Screen());
			// With updates off, both the counted update and SetAchievement leave progress at 0.
			User.achievementData.updateAchievements = false;
			Achievements.UpdateAchievement("Collector", 5);
			Achievements.SetAchievement("MoneyMan", 5);
			Assert.Equal(0, Achievements.GetAchievement("Collector").progress);
			Assert.Equal(0, Achievements.GetAchievement("MoneyMan").progress);
		}
	}

	public class AmbientTests
	{
		/// <summary>
		/// Compares each channel to three decimal places, since the colours come from float
		/// arithmetic.
		/// </summary>
		static void Near(Color anExpected, Color anActual)
		{
			Assert.Equal(anExpected.r, anActual.r, 3);
			Assert.Equal(anExpected.g, anActual.g, 3);
			Assert.Equal(anExpected.b, anActual.b, 3);
			Assert.Equal(anExpected.a, anActual.a, 3);
		}

		[Fact]
		public void SetAppliesPresetAndNewAppliesEmptyOne()
		{
			TestGame.Start();
			// DesertDusk drives RenderSettings and the light and rotation of the object named Sun,
			// and it also switches VertexBake to the DefaultAmbient data.
			Ambient.Set("DesertDusk");
			Light sun = GameObject.Find("Sun").GetComponent<Light>();
			Near(new Color(0.36f, 0.24f, 0.22f, 1f), RenderSettings.ambientLight);
			Near(new Color(1f, 0.66f, 0.42f, 1f), sun.color);
			Assert.Equal(0.8f, sun.intensity, 3);
			Assert.Equal(60f, sun.transform.eulerAngles.y, 2);
			Assert.True(RenderSettings.fog);
			Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
			Assert.Equal(140f, RenderSettings.fogEndDistance, 3);
			Assert.Equal("DefaultAmbient", VertexBake.currentVertexBakeData.name);
			// New builds and applies an empty preset named Plain, which turns fog off and sets a
			// different ambient light.
			Ambient.New("Plain");
			Assert.Equal("Plain", Ambient.currentAmbientData.name);
			Near(new Color(0.44f, 0.35f, 0.29f, 1f), RenderSettings.ambientLight);
			Assert.False(RenderSettings.fog);
		}

		[Fact]
		public void UnknownOrRandomNameFallsBackToCampaignPresetsButNeverTheEditorOne()
		{
			TestGame.Start();
			// CheckAmbient returns known names unchanged, the editor preset included.
			Assert.Equal("DesertNoon", Ambient.CheckAmbient("DesertNoon"));
			Assert.Equal("DefaultAmbientEditor", Ambient.CheckAmbient("DefaultAmbientEditor"));
			var names = new HashSet<string>();
			// An unknown name loads one of the campaign presets, and so does the editor name once
			// randomAmbient is on. The eighty draws are expected to hit all three presets, and the
			// exact set match means the editor preset never comes back.
			for (int i = 0; i < 40; i++)
			{
				names.Add(Ambient.Load("NoSuchAmbient").name);
			}
			Campaign.campaignData.randomAmbient = true;
			for (int i = 0; i < 40; i++)
			{
				names.Add(Ambient.Load("DefaultAmbientEditor").name);
			}
			Assert.Equal(new HashSet<string> { "DesertDusk", "DefaultAmbient", "DesertNoon" }, names);
		}

		[Fact]
		public void AmbientScriptPushesItsDataBackEachFrame()
		{
			Host host = TestGame.Start();
			AmbientData ambient = Ambient.currentAmbientData;
			// The AmbientScript undoes this outside change within one frame by pushing its own
			// ambient and bake data back.
			Ambient.currentAmbientData = new AmbientData();
			VertexBake.currentVertexBakeData = null;
			host.Wait(EngineLoop.frameTime);
			Assert.Same(ambient, Ambient.currentAmbientData);
			Assert.Same(Ambient.ambientScript.vertexBakeData, VertexBake.currentVertexBakeData);
			Assert.NotNull(VertexBake.currentVertexBakeData);
		}

		// VertexBake.Set colours each mesh from its normals, keeps its data past the next
		// frame, and AmbientScript.Bake colours again from the current data.
		[Fact]
		public void VertexBakeSetAndAmbientScriptBakeColourSceneMeshes()
		{
			Host host = TestGame.Start();
			Mesh mesh = new Mesh();
			mesh.vertices = new[] { Vector3.zero, Vector3.one, Vector3.right };
			mesh.normals = new[] { Vector3.up, Vector3.down, Vector3.right };
			GameObject go = new GameObject("Baked");
			go.AddComponent<MeshFilter>().mesh = mesh;
			go.AddComponent<VertexColorDataScript>();
			GameObject block = Loader.LoadGameObject("Blocks/DesertBlock_Prefab");
			// Set colours the mesh by normal: the up normal gets (1, 0.95, 0.85) and the down
			// normal (0.35, 0.3, 0.4).
			VertexBake.Set("DefaultAmbient");
			VertexBakeData data = VertexBake.currentVertexBakeData;
			Color[] colors = go.GetComponent<MeshFilter>().mesh.colors;
			Near(new Color(1f, 0.95f, 0.85f, 1f), colors[0]);
			Near(new Color(0.35f, 0.3f, 0.4f, 1f), colors[1]);
			// A sideways normal gets the mean of the two: (1 + 0.35) / 2 = 0.675, (0.95 + 0.3) / 2
			// = 0.625 and (0.85 + 0.4) / 2 = 0.625.
			Near(new Color(0.675f, 0.625f, 0.625f, 1f), colors[2]);
			// The block loaded before Set is recoloured too; its fourth vertex matches the
			// up-facing colour.
			Near(colors[0], block.GetComponent<MeshFilter>().mesh.colors[3]);
			host.Wait(EngineLoop.frameTime);
			Assert.Same(data, VertexBake.currentVertexBakeData);
			// Bake reads the data object that is now current, so a red skyColor turns the
			// up-facing vertex pure red.
			data.skyColor = Color.red;
			Ambient.ambientScript.Bake();
			Near(new Color(1f, 0f, 0f, 1f), go.GetComponent<MeshFilter>().mesh.colors[0]);
		}
	}

	public class AudioTests
	{
		/// <summary>
		/// The master mixer; Volume reads one of its exposed parameters by name.
		/// </summary>
		static AudioMixer Mixer()
		{
			return Resources.Load<AudioMixer>("Audio/Mixer/MasterMixer");
		}

		static float Volume(string aName)
		{
			float value;
			Mixer().GetFloat(aName, out value);
			return value;
		}

		[Fact]
		public void PlayAddsSourcesInTheirGroupsAndStopRemovesThem()
		{
			Host host = TestGame.Start();
			// Each source is expected in its own mixer group and on the shared Audio.audio object.
			AudioSource sfx = Audio.PlaySFX("Interface/Buy");
			AudioSource music = Audio.PlayMusic("Game");
			Assert.Equal("SFX", sfx.outputAudioMixerGroup.name);
			Assert.Equal("Music", music.outputAudioMixerGroup.name);
			Assert.True(music.loop && music.isPlaying && sfx.isPlaying);
			Assert.Same(Audio.audio, sfx.gameObject);
			// StopSFX takes the clip name without its folder. One frame later the stopped source
			// compares equal to null, while the music source survives.
			Audio.StopSFX("Buy");
			host.Wait(EngineLoop.frameTime);
			Assert.True(sfx == null);
			Assert.False(music == null);
			Audio.StopMusic("Game");
			host.Wait(EngineLoop.frameTime);
			Assert.True(music == null);
		}

		[Fact]
		public void MuteAllSilencesAndRestoresAndVolumeWhileMutedIsOnlyStored()
		{
			TestGame.Start();
			Audio.MusicVolume(-10f);
			Audio.MuteAll(true);
			// The second mute must not overwrite the stored volumes with -80: after unmuting,
			// music returns to the -20 set while muted, and SFX returns to 0.
			Audio.MuteAll(true);
			Assert.Equal(-80f, Volume("SFXVolume"));
			Assert.Equal(-80f, Volume("MusicVolume"));
			Audio.MusicVolume(-20f);
			Assert.Equal(-80f, Volume("MusicVolume"));
			Audio.MuteAll(false);
			Assert.Equal(0f, Volume("SFXVolume"));
			Assert.Equal(-20f, Volume("MusicVolume"));
		}

		[Fact]
		public void PauseAllPausesAndResumesBothGroups()
		{
			TestGame.Start();
			// A loop count of -1 keeps the effect looping, so both sources are still live when
			// pausing is checked.
			AudioSource sfx = Audio.PlaySFX("Interface/Buy", 1f, -1);
			AudioSource music = Audio.PlayMusic("Game");
			Audio.PauseAll(true);
			Assert.False(sfx.isPlaying || music.isPlaying);
			Audio.PauseAll(false);
			Assert.True(sfx.isPlaying && music.isPlaying);
		}

		[Fact]
		public void FadeOutRemovesTheSourceAfterItsDuration()
		{
			Host host = TestGame.Start();
			AudioSource music = Audio.PlayMusic("Game");
			// The source is expected near half volume at the midpoint of the 0.5 s fade. By 0.55 s
			// both the source and the FadeAudio component are gone.
			Audio.FadeAudio(music, Audio.FadeTypes.Out, 0.5f);
			host.Wait(0.25f);
			Assert.Equal(0.5f, music.volume, 1);
			host.Wait(0.3f);
			Assert.True(music == null);
			Assert.Null(Audio.audio.GetComponent<FadeAudio>());
		}

		[Fact]
		public void FadeInRisesToTheSourceVolumeAndFadeToReachesTheTarget()
		{
			Host host = TestGame.Start();
			AudioSource music = Audio.PlayMusic("Game", 0.8f);
			// Fading in starts at 0 and rises to the 0.8 passed to PlayMusic. Fading To stops at
			// 0.2 and keeps the source, and each fade removes its FadeAudio when it is done.
			Audio.FadeAudio(music, Audio.FadeTypes.In, 0.5f);
			Assert.Equal(0f, music.volume);
			host.Wait(0.6f);
			Assert.Equal(0.8f, music.volume, 3);
			Assert.Null(Audio.audio.GetComponent<FadeAudio>());
			Audio.FadeAudio(music, Audio.FadeTypes.To, 0.5f, 0.2f);
			host.Wait(0.6f);
			Assert.Equal(0.2f, music.volume, 3);
			Assert.False(music == null);
			Assert.Null(Audio.audio.GetComponent<FadeAudio>());
		}

		[Fact]
		public void PlaySFXLoopCountKeepsTheSourceForClipLengthTimesLoops()
		{
			Host host = TestGame.Start();
			AudioSource once = Audio.PlaySFX("Interface/Buy");
			AudioSource thrice = Audio.PlaySFX("Interface/Buy", 1f, 3);
			AudioSource endless = Audio.PlaySFX("Interface/Buy", 1f, -1);
			Assert.True(thrice.loop && !once.loop);
			// The waits bracket the Buy clip's length. The single play is gone by 1.1 s, three
			// loops are still alive at 2.9 s and gone by 3.1 s, and -1 never ends.
			host.Wait(1.1f);
			Assert.True(once == null);
			host.Wait(1.8f);
			Assert.False(thrice == null);
			host.Wait(0.2f);
			Assert.True(thrice == null);
			Assert.False(endless == null);
		}

		[Fact]
		public void RandomAudioClipPicksAClipAndRoutesItToSFX()
		{
			Host host = TestGame.Start();
			AudioClip[] clips = { Resources.Load<AudioClip>("Audio/SFX/Interface/Buy_SFX"), Resources.Load<AudioClip>("Audio/SFX/Interface/Next_SFX") };
			GameObject go = new GameObject("Random");
			// The object stays inactive while audioClips is assigned, so the component starts up
			// only after the clips are set.
			go.SetActive(false);
			go.AddComponent<RandomAudioClip>().audioClips = clips;
			go.SetActive(true);
			// After one frame the object has an AudioSource with one of the clips, routed to SFX,
			// and the source is destroyed once the clip ends.
			host.Wait(EngineLoop.frameTime);
			AudioSource source = go.GetComponent<AudioSource>();
			Assert.Contains(source.clip, clips);
			Assert.Equal("SFX", source.outputAudioMixerGroup.name);
			Assert.True(source.isPlaying);
			host.Wait(1.1f);
			Assert.True(source == null);
		}
	}

	public class BlockTests
	{
		/// <summary>
		/// Reads a block's JSON from Resources and sets fileName to the resource name with .bytes
		/// appended.
		/// </summary>
		static BlockData Load(string aBlock)
		{
			BlockData data = JsonUtility.FromJson<BlockData>(Resources.Load<TextAsset>("Data/Blocks/" + aBlock).text);
			data.fileName = aBlock + ".bytes";
			return data;
		}

		[Fact]
		public void AddBlocksGivesDesertPathsForTheDesertWorld()
		{
			TestGame.Start();
			// Every returned path must be one of the three desert blocks.
			List<string> blocks = Block.AddBlocks(Mission.Worlds.Desert, 5);
			Assert.Equal(5, blocks.Count);
			Assert.All(blocks, b => Assert.Contains(b, new[] { "Desert/RoadA", "Desert/VillageA", "Desert/CanyonA" }));
		}

		// The Bonus world builds from the bonus blocks, not the desert ones.
		[Fact]
		public void AddBlocksGivesBonusBlockPathsForTheBonusWorld()
		{
			TestGame.Start();
			List<string> blocks = Block.AddBlocks(Mission.Worlds.Bonus, 5);
			Assert.Equal(5, blocks.Count);
			Assert.All(blocks, b => Assert.Contains(b, new[] { "Bonus/OasisBonus", "Bonus/RoadBonus" }));
		}

		[Fact]
		public void AddBlocksFollowsSettingAndDuplicateRules()
		{
			TestGame.Start();
			// With settings on and Village as the default, only VillageA qualifies, so a request
			// for two gives it twice. With duplicates off, the result stops at one.
			Campaign.campaignData.useSettings = true;
			Campaign.campaignData.defaultSetting = Mission.Settings.Village;
			Assert.Equal(new[] { "Desert/VillageA", "Desert/VillageA" }, Block.AddBlocks(Mission.Worlds.Desert, 2));
			Campaign.campaignData.allowDuplicateBlocks = false;
			Assert.Equal(new[] { "Desert/VillageA" }, Block.AddBlocks(Mission.Worlds.Desert, 2));
			// Without the setting filter, four requests give three distinct blocks, so the count
			// is capped by the distinct candidates.
			Campaign.campaignData.useSettings = false;
			List<string> blocks = Block.AddBlocks(Mission.Worlds.Desert, 4);
			Assert.Equal(3, blocks.Count);
			Assert.Equal(3, new HashSet<string>(blocks).Count);
		}

		[Fact]
		public void BuiltBlockHasItsEntitiesAndOnlyTheLastGetsTheFinish32Ahead()
		{
			TestGame.Start();
			// Both builds come from RoadA, and only the Last type adds Finish_Prefab, placed 32
			// units ahead along z.
			GameObject first = Load("Desert/RoadA").Initialize(BlockData.Types.First);
			GameObject last = Load("Desert/RoadA").Initialize(BlockData.Types.Last);
			Assert.NotNull(first.transform.Find("Enemy"));
			Assert.NotNull(last.transform.Find("PickUpCredits"));
			Assert.Null(first.transform.Find("Finish_Prefab"));
			Assert.Equal(new Vector3(0f, 0f, 32f), last.transform.Find("Finish_Prefab").localPosition);
		}

		// Intensities saved with SaveVertexColors colour the next build of the block; RoadA
		// ships with a sky intensity of 0.8.
		[Fact]
		public void SavedVertexColoursColourTheNextBuildOfTheBlock()
		{
			TestGame.Start();
			Assert.Equal(0.8f, Load("Desert/RoadA").Initialize().GetComponent<MeshFilter>().mesh.colors[0].r, 3);
			BlockData data = Load("Desert/VillageA");
			VertexColorData colors = data.Initialize().GetComponent<VertexColorDataScript>().vertexColorData;
			// With sky intensity 0.5 and shadow intensity 0, the rebuilt first vertex is expected
			// at 0.5 × (1, 0.95, 0.85) = (0.5, 0.475, 0.425). That is the up-facing colour from
			// the ambient test, scaled by the sky intensity.
			colors.skyIntensity = 0.5f;
			colors.shadowIntensity = 0f;
			try
			{
				data.SaveVertexColors();
				GameObject block = Load("Desert/VillageA").Initialize();
				Color color = block.GetComponent<MeshFilter>().mesh.colors[0];
				Assert.Equal(0.5f, color.r, 3);
				Assert.Equal(0.475f, color.g, 3);
				Assert.Equal(0.425f, color.b, 3);
			}
			finally
			{
				// Removing the saved file keeps later tests and reruns on the shipped colours.
				File.Delete("Assets/Project Assets/Resources/Data/Blocks/SavedVertexColors/VillageAVertexColors.bytes");
			}
		}
	}

	public class CameraTests
	{
		/// <summary>
		/// Places a target, creates a camera that follows it and enables that camera.
		/// </summary>
		static CameraScript Follow(Vector3 aPosition)
		{
			GameObject target = new GameObject("Target");
			target.transform.position = aPosition;
			CameraScript camera = Cameras.Create(target);
			Cameras.Enable(camera);
			return camera;
		}

		[Fact]
		public void CreateRegistersFirstAsCurrentAndResetDestroysAll()
		{
			Host host = TestGame.Start();
			// The first camera created becomes current, and cameras start disabled. Reset is
			// expected to destroy every camera and its cameraTarget within one frame.
			CameraScript first = Cameras.Create();
			CameraScript second = Cameras.Create();
			Assert.Same(first, Cameras.currentCameraScript);
			Assert.Equal(new[] { first, second }, Cameras.allCameras);
			Assert.False(first.enabled);
			GameObject target = first.cameraTarget;
			Cameras.Reset();
			host.Wait(EngineLoop.frameTime);
			Assert.Empty(Cameras.allCameras);
			Assert.True(first == null && second == null && target == null);
		}

		[Fact]
		public void FollowMovesTowardTheTargetWithinTheClamp()
		{
			Host host = TestGame.Start();
			CameraScript camera = Follow(new Vector3(30f, 0f, 50f));
			// After one frame the camera target's z is already 60, 10 beyond the target's 50,
			// while x has only begun easing toward 30. After ten seconds x rests at 12, the clamp.
			host.Wait(EngineLoop.frameTime);
			Vector3 position = camera.cameraTarget.transform.position;
			Assert.InRange(position.x, 0.1f, 1f);
			Assert.Equal(60f, position.z, 3);
			host.Wait(10f);
			Assert.Equal(12f, camera.cameraTarget.transform.position.x, 1);
		}

		[Fact]
		public void ShakeOffsetsTheCameraOnlyWhileScreenShakeIsOn()
		{
			Host host = TestGame.Start();
			CameraScript camera = Follow(Vector3.zero);
			// The camera's rest local position. Assert.Equal on Vector3 uses Equals, which
			// compares exactly, so the shake must end at exactly this position.
			Vector3 rest = new Vector3(5f, 25f, -12.5f);
			Cameras.AddShake(2f);
			host.Wait(0.1f);
			Assert.NotEqual(rest, camera.transform.localPosition);
			host.Wait(0.3f);
			Assert.Equal(rest, camera.transform.localPosition);
			// With screen shake off, AddShake leaves the camera at rest.
			Settings.video.screenShake = false;
			Cameras.AddShake(2f);
			host.Wait(0.1f);
			Assert.Equal(rest, camera.transform.localPosition);
		}

		[Fact]
		public void InstaSetJumpsToTheTargetPlusOffset()
		{
			TestGame.Start();
			CameraScript camera = Follow(new Vector3(8f, 3f, 40f));
			// InstaSet jumps at once: y goes to 0 and z gains 10, so (8, 3, 40) becomes (8, 0,
			// 50). An offset of (2, 0, 0) is then added on top, giving x 10.
			camera.InstaSet();
			Assert.Equal(new Vector3(8f, 0f, 50f), camera.cameraTarget.transform.position);
			camera.InstaSet(new Vector3(2f, 0f, 0f));
			Assert.Equal(new Vector3(10f, 0f, 50f), camera.cameraTarget.transform.position);
			Assert.Equal(0.01667f, camera.lerpFactor);
		}
	}
}
