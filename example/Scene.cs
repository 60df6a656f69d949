// The host that plays Unity's part: builds the scene the scripts look up and hands the engine assets to Resources.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// What Unity's editor would hold: the scene (_Game, _Mission, _Level and the Interface canvas with
/// every panel, all inactive at start) and the engine assets as blank placeholders. Build it on an
/// empty engine (EngineLoop.Reset()), then run frames: the first one starts the menu.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Each entry is a path below Audio/SFX/ without its suffix: AddAssets registers
	/// "Interface/Buy" as "Audio/SFX/Interface/Buy_SFX", and Clip names that clip "Buy_SFX".
	/// </summary>
	static readonly string[] sfx = { "Effects/ObjectBounce1", "Interface/Buy", "Interface/Decoding", "Interface/GameOverJingle",
		"Interface/GetReadyJingle", "Interface/Hello", "Interface/HiddenPackage", "Interface/InventoryAppear",
		"Interface/InventoryDisappear", "Interface/Next", "Interface/ScrollUp", "Interface/Select", "Interface/Trophy",
		"Interface/VictoryJingle", "PickUps/PickUp1", "PickUps/PickUpCashBig", "PickUps/PickUpOneUp" };
	/// <summary>
	/// Each sprite is registered as Sprites/Interface/ plus its name, and the sprite carries that
	/// same name.
	/// </summary>
	static readonly string[] sprites = { "ButtonBlink", "PickUpA", "PickUpX", "PickUpT", "PickUpB", "PickUpS", "PickUpRandom" };

	public static void Build()
	{
		// PC maps to RuntimePlatform.LinuxPlayer below.
		Build("PC");
	}

	/// <summary>
	/// aPlatform (PC, WebGL, Android or iOS) sets Application.platform, as a build target would. A WebGL
	/// page is http://localhost/index.html unless Application.absoluteURL was set before.
	/// </summary>
	public static void Build(string aPlatform)
	{
		// The match is case-sensitive ("pc" throws). An unknown name throws before any asset or
		// object exists, and Program catches that ArgumentException and exits with 1.
		switch (aPlatform)
		{
			case "PC": Application.platform = RuntimePlatform.LinuxPlayer; break;
			case "WebGL": Application.platform = RuntimePlatform.WebGLPlayer; break;
			case "Android": Application.platform = RuntimePlatform.Android; break;
			case "iOS": Application.platform = RuntimePlatform.IPhonePlayer; break;
			default: throw new ArgumentException("Unknown platform: " + aPlatform + " (PC, WebGL, Android or iOS)");
		}
		// A URL that a test set before building is kept; only an empty one gets the default page.
		if (Application.platform == RuntimePlatform.WebGLPlayer && Application.absoluteURL == "")
		{
			Application.absoluteURL = "http://localhost/index.html";
		}
		// Layer 8 is the one AddAssets puts the PlayerSelect prefab and all its children on; layer
		// 9 is the one each player prefab's root gets in AddPlayer.
		LayerMask.SetLayerName(8, "PlayerSelect");
		LayerMask.SetLayerName(9, "Player");

		// The assets are in Resources before _Game is activated, so they are registered by the
		// time GameScript's Awake hands its data to the managers.
		AddAssets();
		BuildGame();
		// These are created after BuildGame has activated _Game, so GameScript's Awake has already
		// run when their scripts are added.
		new GameObject("_Mission").AddComponent<MissionScript>();
		new GameObject("_Level").AddComponent<LevelScript>();
		// The canvas is activated only once every panel hangs under it and has been set inactive,
		// so its InterfaceScript wakes last.
		BuildInterface().SetActive(true);
	}

	// _Game is filled while inactive, so GameScript's Awake sees the inspector values.
	static void BuildGame()
	{
		GameObject game = new GameObject("_Game");
		// Deactivated before GameScript is added, so its Awake waits until the SetActive(true) at
		// the end.
		game.SetActive(false);
		GameScript gameScript = game.AddComponent<GameScript>();
		gameScript.details.version = "1.0";
		gameScript.details.showGetReady = true;
		gameScript.platform.enableLogging = true;
		// The same name AddPlayer("Tank", ...) registers as Prefabs/Players/Tank_Prefab.
		gameScript.user.details.player = "Tank_Prefab";
		// GameScript's Awake passes this name to Ambient.Set.
		gameScript.campaignData.defaultAmbient = "DefaultAmbient";
		BrandingData branding = gameScript.branding;
		branding.name = "Xform";
		branding.showAdvertisement = true;
		branding.allowSubmitScore = true;
		branding.useLeaderBoards = true;
		branding.logo = new Sprite("Logo");
		branding.showLogo = true;
		branding.showLinks = true;
		branding.advertisementURL = "http://example.com/advertisement";
		branding.defaultURL = "http://example.com";
		branding.analytics = true;
		branding.sitelock = true;
		branding.sitelockData.redirectURL = "http://example.com/play";
		// GameScript's Awake runs here and calls Game.Initialize, which reads
		// Application.platform; that is why Build sets the platform before BuildGame.
		game.SetActive(true);
	}

	static GameObject BuildInterface()
	{
		// Deactivated before its Canvas and InterfaceScript are added, so neither wakes until
		// Build activates it.
		GameObject ui = new GameObject("Interface", typeof(RectTransform));
		ui.SetActive(false);
		ui.AddComponent<Canvas>();
		ui.AddComponent<InterfaceScript>();
		// p holds the panel being filled and c a container inside it; both are reused panel after
		// panel.
		Transform p, c;

		p = Panel(ui, "MenuPanel");
		UI(p, "Background", typeof(RawImage), typeof(Scrolling)).GetComponent<RawImage>().texture = new Texture2D(64, 64);
		Label(p, "Title", "MenuTitleText").gameObject.AddComponent<XGradient>();
		UI(p, "PlayButton", typeof(Image), typeof(ButtonBlink), typeof(Button)).GetComponent<Image>().sprite = new Sprite("PlayButton");
		Buttons(p, "AchievementsButton", "PlayerSelectButton", "SettingsButton", "BrandingButton");
		// The options buttons hang under their OptionsButtons object, so Host.Screen lists them as
		// "OptionsButtons/HelpButton" and so on.
		Buttons(UI(p, "OptionsButtons", typeof(OptionsButtons)), "LeaderboardsButton", "HelpButton", "AudioToggleOffButton", "AudioToggleOnButton");
		UI(p, "SmallPrint", typeof(Text), typeof(XBranding));

		p = Panel(ui, "MissionSelectPanel");
		Label(p, "Header", "MissionSelectHeaderText");
		Buttons(p, "MissionSelectPlayButton", "MissionSelectBackButton");

		p = Panel(ui, "LoadingPanel", typeof(LoadingPanel));
		p.GetComponent<LoadingPanel>().sequenceRunOnce = false;
		// FadeIn tweens from 1 to 0 and FadeOut from 0 to 1, each with a duration of 1.
		Fade(p, "FadeIn", 1f, 0f, 1f);
		Fade(p, "FadeOut", 0f, 1f, 1f);
		// The bar fills while the label shows (LoadingPanel hides its own children, not the label's).
		XTweenWidth bar = UI(Label(p, "Label", ""), "Bar", typeof(Image), typeof(XTweenWidth)).GetComponent<XTweenWidth>();
		// Width goes from 0 to 400 over a duration of 2; the bar hangs under the label, not under
		// the panel.
		bar.from = 0f;
		bar.to = 400f;
		bar.duration = 2f;

		p = Panel(ui, "GamePanel", typeof(GamePanel));
		Buttons(p, "BrandingButton", "GamePauseButton");
		c = UI(p, "Tutorial");
		Label(c, "Header", "TutorialHeaderText");
		Label(c, "Movement", "TutorialMovementText");
		Label(c, "MovementDone", "TutorialDoneText");
		Label(c, "Fire", "TutorialFireText");
		Label(c, "FireDone", "TutorialDoneText");
		Label(p, "Status", "GetReadyText");
		c = UI(p, "Hearts");
		// i runs from 1 to 10: i = 3 gives "Empty3" with sprite HeartEmpty, i = 7 gives "Heart2"
		// (7 - 5) with sprite Heart, so each group holds five.
		for (int i = 1; i < 11; i++)
		{
			string heart = i < 6 ? "Empty" + i : "Heart" + (i - 5);
			UI(c, heart, typeof(Image)).GetComponent<Image>().sprite = new Sprite(i < 6 ? "HeartEmpty" : "Heart");
		}
		Texts(p, "Credits", "Score");
		// PickUp and Information both hold children named HeaderText and DescriptionText; only the
		// parent tells them apart.
		Texts(UI(p, "PickUp"), "HeaderText", "DescriptionText");
		Texts(UI(p, "Information"), "HeaderText", "DescriptionText");
		c = UI(p, "SpecialAttack");
		UI(c, "SpecialAttackIcon", typeof(Image));
		Texts(c, "SpecialAttackActivateText", "SpecialAttackActiveText");

		p = Panel(ui, "PausePanel");
		Label(p, "Header", "PauseHeaderText");
		Buttons(p, "PauseResumeButton", "PauseRetryButton", "PauseQuitButton");

		p = Panel(ui, "ResultsPanel", typeof(ResultsPanel));
		p.GetComponent<ResultsPanel>().sequenceRunOnce = false;
		Label(p, "Header", "ResultsHeaderText");
		Buttons(p, "BrandingButton");
		Texts(p, "Credits", "Score");
		// Each row gets its own Medal image and an unkeyed ValueText whose text code sets.
		foreach (string row in new[] { "Enemies", "Health", "Time" })
		{
			c = UI(p, row);
			UI(c, "Medal", typeof(Image)).GetComponent<Image>().sprite = new Sprite("Medal");
			Label(c, "ValueText", "");
		}
		Buttons(p, "ResultsNextButton");

		p = Panel(ui, "GameOverPanel", typeof(GameOverPanel));
		p.GetComponent<GameOverPanel>().sequenceRunOnce = false;
		Label(p, "Header", "GameOverHeaderText");
		Texts(p, "Credits", "Score");
		Buttons(p, "GameOverQuitButton", "GameOverPlayButton", "GameOverMissionSelectButton", "BrandingButton");
		// The button hangs under a container of its own, so Host.Screen names it
		// "SubmitScore/SubmitScoreButton".
		Buttons(UI(p, "SubmitScore"), "SubmitScoreButton");
		Label(p, "SubmitScoreDone", "SubmitScoreDoneText");
		Buttons(UI(p, "WatchVideo"), "WatchVideoButton");
		Label(p, "WatchVideoDone", "WatchVideoDoneText");
		Buttons(UI(p, "FreeGift"), "FreeGiftButton");
		// Unlike the other Done labels, FreeGiftDone is a container holding an unkeyed Text.
		Label(UI(p, "FreeGiftDone"), "Text", "");
		Buttons(UI(p, "GetPlayer"), "GetPlayerButton");
		Label(p, "GetPlayerDone", "GetPlayerDoneText");

		// Unity's serializer gives a public list field an empty list.
		p = Panel(ui, "NewPlayerPanel", typeof(NewPlayerPanel));
		p.GetComponent<NewPlayerPanel>().newPlayersList = new List<GameObject>();
		Label(p, "NewPlayerHeaderText", "NewPlayerHeaderText");
		Texts(p, "Credits");
		// LabelButton gives the button a child "Text"; Host.Screen prints that text after the
		// button's name once it is active and not empty.
		LabelButton(p, "NewPlayerGetButton");
		Buttons(p, "NewPlayerPlayButton", "NewPlayerShareButton");
		LabelButton(p, "NewPlayerCannotGetButton");
		Buttons(p, "NewPlayerBackButton", "NewPlayerCancelButton", "BrandingButton");
		Texts(UI(p, "NewPlayerInformation"), "HeaderText", "DescriptionText");

		// Credits and Amount are found with GameObject.Find, so no other active panel may hold them.
		p = Panel(ui, "PlayerSelectPanel", typeof(PlayerSelectPanel));
		Buttons(p, "BrandingButton", "PlayerSelectPlayButton");
		LabelButton(p, "PlayerSelectBuyButton");
		LabelButton(p, "PlayerSelectCannotBuyButton");
		Buttons(p, "PlayerSelectBackButton");
		Texts(p, "Credits", "Amount");
		Texts(UI(p, "Player"), "PlayerHeaderText", "PlayerDescriptionText");
		c = UI(p, "Players2D");
		Transform scrollview = UI(c, "Scrollview", typeof(ScrollRect));
		// The cast always succeeds because UI creates every object with a RectTransform.
		scrollview.GetComponent<ScrollRect>().content = UI(scrollview, "PlayerButtons") as RectTransform;
		Buttons(c, "PlayerPreviousButton", "PlayerNextButton");

		p = Panel(ui, "AchievementsPanel", typeof(AchievementsPanel));
		Label(p, "Header", "AchievementsHeaderText");
		UI(p, "Background", typeof(Image));
		Buttons(p, "BrandingButton");
		c = UI(p, "AchievementsContainer", typeof(ScrollRect));
		// The scroll content is the Achievements object; the Scrollbar is a sibling of it, not a
		// child.
		c.GetComponent<ScrollRect>().content = UI(c, "Achievements") as RectTransform;
		UI(c, "Scrollbar", typeof(Image));
		Buttons(p, "AchievementsBackButton");

		p = Panel(ui, "AdvertisementPanel", typeof(AdvertisementPanel));
		p.GetComponent<AdvertisementPanel>().sequenceRunOnce = false;
		UI(p, "Image", typeof(Image)).GetComponent<Image>().sprite = new Sprite("Advertisement");
		Label(p, "Header", "AdvertisementHeaderText");
		Buttons(p, "AdvertisementButton");
		LabelButton(p, "AdvertisementSkipInSecondsButton");
		Buttons(p, "AdvertisementSkipButton", "AdvertisementCloseButton", "BrandingButton");

		p = Panel(ui, "SettingsPanel");
		Label(p, "Header", "SettingsHeaderText");
		// Beside the menu's audio pair, the settings hold quality and fullscreen toggle pairs as
		// well.
		Buttons(UI(p, "OptionsButtons", typeof(OptionsButtons)), "AudioToggleOffButton", "AudioToggleOnButton",
			"QualityToggleOffButton", "QualityToggleOnButton", "FullscreenToggleOffButton", "FullscreenToggleOnButton");
		Buttons(p, "SettingsBackButton");

		p = Panel(ui, "HelpPanel");
		Label(p, "Text", "HelpText");
		Buttons(p, "HelpBackButton");

		p = Panel(ui, "NotificationPanel", typeof(NotificationPanel));
		Texts(UI(p, "AchievementUnlocked"), "Header", "Description");

		p = Panel(ui, "FadePanel", typeof(FadePanel));
		Fade(p, "WhiteFlash", 1f, 0f, 0.5f);

		// The panel is named by a new SitelockData's lockScreenPanel value; BuildGame sets only
		// redirectURL on the branding's sitelockData.
		p = Panel(ui, new SitelockData().lockScreenPanel);
		Label(p, "Text", "SitelockText");
		return ui;
	}

	// Placeholders: a clip for every sound Audio plays, the sprites, the materials, the mixer and the
	// prefabs that the code loads by path.
	static void AddAssets()
	{
		foreach (string path in sfx)
		{
			// Clip strips everything up to the last '/', so "Interface/Buy_SFX" becomes a clip
			// named "Buy_SFX" of 44100 samples.
			Resources.Add("Audio/SFX/" + path + "_SFX", Clip(path + "_SFX", 1f));
		}
		// Sixty seconds at 44100 Hz gives 2646000 samples.
		Resources.Add("Audio/Music/Game_MSC", Clip("Game_MSC", 60f));
		foreach (string name in sprites)
		{
			Resources.Add("Sprites/Interface/" + name, new Sprite(name));
		}
		Resources.Add("Materials/Effects/ParticleShaded_Material", NewMaterial("ParticleShaded_Material", "Standard"));
		Resources.Add("Materials/Effects/Locked_Material", NewMaterial("Locked_Material", "Standard"));
		// Both exposed volumes start at 0; AudioGameData reads a MusicVolume of 0 as leaving the
		// music group at its own level.
		AudioMixer mixer = new AudioMixer("MasterMixer");
		mixer.AddGroup("SFX");
		mixer.AddGroup("Music");
		mixer.SetFloat("SFXVolume", 0f);
		mixer.SetFloat("MusicVolume", 0f);
		Resources.Add("Audio/Mixer/MasterMixer", mixer);

		GameObject prefab = Prefab("Prefabs/2D/Achievement_Prefab");
		// Prefab adds no RectTransform, so the achievement entry gets one here, 500 by 100.
		prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(500f, 100f);
		Texts(UI(prefab.transform, "TextBackground"), "HeaderText", "DescriptionText", "ProgressText");
		UI(UI(prefab.transform, "IconBackground"), "Icon", typeof(Image));

		prefab = Prefab("Prefabs/2D/PlayerSelect");
		Child(prefab, "Camera", typeof(Camera));
		Child(prefab, "Grid");
		Child(prefab, "Players");
		GameObject newPlayer = Child(prefab, "NewPlayer");
		Child(Child(newPlayer, "Crate"), "Parachute");
		Child(newPlayer, "Player");
		Child(newPlayer, "Effect", typeof(ParticleSystem));
		// Called after every child exists, so the whole tree, the Effect particle system included,
		// is on layer 8.
		prefab.SetLayerRecursively(8);
		// The list starts empty, as Unity's serializer would leave a public list field.
		prefab.AddComponent<PlayerSelectScript>().availablePlayersList = new List<GameObject>();

		// Arguments are lives, max lives, speed and cost: Tank has 3 of 3 lives, maxSpeed (10, 0,
		// 10) and costs 0.
		AddPlayer("Tank", 3, 3, 10f, 0);
		AddPlayer("Jeep", 2, 3, 15f, 50);
		AddPlayer("Truck", 4, 4, 8f, 150);
		AddPlayer("Buggy", 2, 2, 20f, 250);

		Prefab("Prefabs/Cameras/DefaultCamera_Prefab", typeof(Camera));
		prefab = Prefab("Prefabs/Helpers/Finish_Prefab");
		// Only the Finishline child carries the collider and the trigger, set to MissionComplete.
		Child(prefab, "Finishline", typeof(BoxCollider), typeof(MissionTrigger)).GetComponent<MissionTrigger>().trigger = MissionTrigger.Triggers.MissionComplete;
		foreach (string name in new[] { "DesertBlock_Prefab", "BonusBlock_Prefab" })
		{
			// A 64-wide square whose material is named "DesertBlock_Material" (the name before its
			// first '_').
			Model(Prefab("Prefabs/Blocks/" + name), 64f, "Standard").AddComponent<VertexColorDataScript>();
		}
		// A trigger collider, so the pickup is entered rather than collided with.
		Model(Prefab("Prefabs/Entities/PickUp_Prefab", typeof(BoxCollider)), 1f, "Standard").GetComponent<BoxCollider>().isTrigger = true;
		prefab = Model(Prefab("Prefabs/Entities/Enemy_Prefab", typeof(BoxCollider), typeof(AudioSource), typeof(RandomAudioClip)), 2f, "Standard");
		// The enemy's source does not start playing when it wakes.
		prefab.GetComponent<AudioSource>().playOnAwake = false;
		// These loads find clips because the sfx loop at the top of AddAssets has already
		// registered them.
		prefab.GetComponent<RandomAudioClip>().audioClips = new[] { Resources.Load<AudioClip>("Audio/SFX/Interface/Hello_SFX"),
			Resources.Load<AudioClip>("Audio/SFX/Effects/ObjectBounce1_SFX"), Resources.Load<AudioClip>("Audio/SFX/Interface/Decoding_SFX") };
		Prefab("Prefabs/Effects/Misc/CrateLanding_PS", typeof(ParticleSystem));
		Prefab("Prefabs/Effects/Projectiles/ProjectileDisperse_PS", typeof(ParticleSystem));
	}

	static void AddPlayer(string aName, int aLives, int aMaxLives, float aSpeed, int aCost)
	{
		GameObject player = Prefab("Prefabs/Players/" + aName + "_Prefab", typeof(BoxCollider));
		// Only the root is on layer 9; unlike the PlayerSelect prefab, nothing sets its children.
		player.layer = 9;
		// A 2-wide square whose material is named after the prefab's name, e.g. "Tank_Material".
		Model(player, 2f, "Standard");
		PlayerScript playerScript = player.AddComponent<PlayerScript>();
		playerScript.lives = aLives;
		playerScript.maxLives = aMaxLives;
		playerScript.maxSpeed = new Vector3(aSpeed, 0f, aSpeed);
		playerScript.cost = aCost;
	}

	// Helpers. An object gets its components only once it hangs under an inactive panel or an asset,
	// so no script wakes while the scene is built.
	static Transform Panel(GameObject aCanvas, string aName, params Type[] aComponents)
	{
		Transform panel = UI(aCanvas.transform, aName, aComponents);
		// The panel is made inactive so it stays hidden when the canvas is activated; its
		// components were added while the canvas was still inactive.
		panel.gameObject.SetActive(false);
		return panel;
	}

	static Transform UI(Transform aParent, string aName, params Type[] aComponents)
	{
		// Every UI object has a RectTransform, which the ScrollRect content casts rely on.
		GameObject go = new GameObject(aName, typeof(RectTransform));
		// Parenting comes before AddComponent, so components are added to an object that already
		// sits under the inactive canvas or asset.
		go.transform.SetParent(aParent, false);
		foreach (Type type in aComponents)
		{
			go.AddComponent(type);
		}
		return go.transform;
	}

	// A label whose text no code sets takes it from its localization key through XLocalize.
	static Transform Label(Transform aParent, string aName, string aKey)
	{
		Transform label = UI(aParent, aName, typeof(Text));
		// An empty key adds no XLocalize, for texts that code fills in.
		if (aKey != "")
		{
			label.gameObject.AddComponent<XLocalize>().Key = aKey;
		}
		return label;
	}

	static void Texts(Transform aParent, params string[] aNames)
	{
		foreach (string name in aNames)
		{
			Label(aParent, name, "");
		}
	}

	// A button whose label the code sets through its child "Text".
	static void LabelButton(Transform aParent, string aName)
	{
		Label(UI(aParent, aName, typeof(Button)), "Text", "");
	}

	// Branding buttons show the branding's logo (XBranding keyed by their name).
	static void Buttons(Transform aParent, params string[] aNames)
	{
		foreach (string name in aNames)
		{
			// A BrandingButton gets Image and XBranding before its Button; every other name gets
			// only a Button.
			UI(aParent, name, name == "BrandingButton" ? new[] { typeof(Image), typeof(XBranding), typeof(Button) } : new[] { typeof(Button) });
		}
	}

	static void Fade(Transform aParent, string aName, float aFrom, float aTo, float aDuration)
	{
		XTweenAlpha tween = UI(aParent, aName, typeof(Image), typeof(XTweenAlpha)).GetComponent<XTweenAlpha>();
		tween.from = aFrom;
		tween.to = aTo;
		tween.duration = aDuration;
	}

	// A prefab is registered first, so it is an asset before it gets components.
	static GameObject Prefab(string aPath, params Type[] aComponents)
	{
		// The object is named after the last path segment: "Prefabs/Players/Tank_Prefab" gives
		// "Tank_Prefab".
		GameObject prefab = new GameObject(aPath.Substring(aPath.LastIndexOf('/') + 1));
		Resources.Add(aPath, prefab);
		foreach (Type type in aComponents)
		{
			prefab.AddComponent(type);
		}
		return prefab;
	}

	static GameObject Child(GameObject aParent, string aName, params Type[] aComponents)
	{
		// Unlike UI, this makes a plain Transform, for prefab parts outside the canvas.
		GameObject child = new GameObject(aName);
		child.transform.SetParent(aParent.transform, false);
		foreach (Type type in aComponents)
		{
			child.AddComponent(type);
		}
		return child;
	}

	// A flat square mesh facing up, aSize wide, with its material.
	static GameObject Model(GameObject aGameObject, float aSize, string aShader)
	{
		// h is half the size: a size of 64 puts the corners at ±32 on x and z, with y at 0.
		float h = aSize * 0.5f;
		Mesh mesh = new Mesh();
		mesh.name = aGameObject.name;
		mesh.vertices = new[] { new Vector3(-h, 0f, -h), new Vector3(-h, 0f, h), new Vector3(h, 0f, h), new Vector3(h, 0f, -h) };
		mesh.normals = new[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
		// The triangles 0-1-2 and 2-3-0 cover the square between its four corners.
		mesh.triangles = new[] { 0, 1, 2, 2, 3, 0 };
		aGameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		// Only the text before the first '_' is kept, so "Enemy_Prefab" gives "Enemy_Material".
		aGameObject.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial(aGameObject.name.Split('_')[0] + "_Material", aShader);
		return aGameObject;
	}

	static Material NewMaterial(string aName, string aShader)
	{
		Material material = new Material(Shader.Find(aShader));
		material.name = aName;
		return material;
	}

	static AudioClip Clip(string aName, float aSeconds)
	{
		// The sample count is seconds times 44100, in one channel at 44100 Hz, not streamed.
		return AudioClip.Create(aName.Substring(aName.LastIndexOf('/') + 1), (int)(aSeconds * 44100), 1, 44100, false);
	}
}
