/*
 * Drives the in-game HUD. Returning from the pause panel skips everything except restarting an
 * interrupted tutorial. Otherwise Init caches the child elements, fills in the level and mission
 * info, takes snapshots of health, score and credits, works out a time-to-beat from the distance
 * to the finish line, hides all children and stops the music. The optional get-ready Sequence then
 * hands over to SkipSequence. SkipSequence shows the HUD, fades in the game music, starts the
 * mission and may schedule the tutorial. While the mission is active, Update refreshes the
 * counters, hearts, special-attack display and elapsed time. PickUp is the entry point for showing
 * pickup banners.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SocialPlatforms;

public class GamePanel : MonoBehaviour 
{
	// Internal    
	[HideInInspector] public bool sequenceInProgress;
	[HideInInspector] public bool sequenceRanOnce;
	
	// Public
    public bool sequenceRunOnce = true;
	public bool sequenceSkippable = true;
	public bool showBrandingButton;
	
	// Private
	GameObject brandingButton;
	
	GameObject gamePauseButton;
	
	public bool showTutorial;
	GameObject tutorial;
	public bool tutorialDone;
	/// <summary>
	/// Holds the user's music volume while TutorialSequence turns it down. It is written back
	/// either at the end of the tutorial or in OnDisable.
	/// </summary>
	float musicVolume;
	
	GameObject status;
	GameObject hearts;
	
	GameObject credits;
	Text creditsText;
	
	GameObject score;
	Text scoreText;
	
	GameObject pickUp;
	bool showPickup;
	Text pickUpHeaderText;
	Text pickUpDescriptionText;
	
	GameObject information;
	Text informationHeaderText;
	Text informationDescriptionText;

	GameObject specialAttack;
	Image specialAttackIcon;
	Text specialAttackActivateText;
	Text specialAttackActiveText;
	string specialAttackSpriteName;

	public Transform enemies;
	public int totalEnemies;
	public int enemiesKilled;

	public int health;
	public int maxHealth;

	public int timeInt;
	int deltaTimeInt;
	float deltaTimeFloat;
	public string timeString;	
	public float distanceToFinish;
	public int timeToBeatInt;
	public string timeToBeatString;

	int oldScore;
	int oldCredits;
	
	AudioSource gameMusic;
	
	
	// Lifecycle
	void OnEnable()
	{
		Debug.Log("[" + this + "] OnEnable called.");    
        // When resuming from pause, Init and SkipSequence are not run, so the timer, snapshots and
        // mission carry on without being reset or started again.
        if (InterfaceScript.instance.previousPanel == "PausePanel")
        {
            Debug.Log("[" + this + "] Skipping OnEnable because we're reverting from pause...");
            // A tutorial that the pause cut off starts again.
            if (tutorial.activeSelf) StartTutorialSequence();
            return;
        }
        
        Init();                
        sequenceInProgress = false;

        if (!sequenceRanOnce || !sequenceRunOnce)
        {
            // On a first run, or when reruns are allowed, Game.details.showGetReady chooses
            // between the intro and starting at once.
            if (Game.details.showGetReady)
            {
                StartCoroutine("Sequence");
            }
            else
            {
                SkipSequence();
            }
        }
        else
        {
            SkipSequence();
        }
    }	

	// A tutorial cut off by a pause, the finish or a game over gives the music volume back.
	void OnDisable()
	{
		if (tutorial.activeSelf) Settings.audio.musicVolume = musicVolume;
	}
    
    // Custom
	void Init()
	{
		brandingButton = transform.Find("BrandingButton").gameObject;
		
		gamePauseButton = transform.Find("GamePauseButton").gameObject;
				
		tutorial = transform.Find("Tutorial").gameObject;
		
		status = transform.Find("Status").gameObject;			
		
		hearts = transform.Find("Hearts").gameObject;
		
		credits = transform.Find("Credits").gameObject;
		creditsText = credits.GetComponent<Text>();
		
		score = transform.Find("Score").gameObject;
		scoreText = score.GetComponent<Text>();		
		
		pickUp = transform.Find("PickUp").gameObject;
		pickUpHeaderText = pickUp.transform.Find("HeaderText").GetComponent<Text>();
		pickUpDescriptionText = pickUp.transform.Find("DescriptionText").GetComponent<Text>();		
		
		information = transform.Find("Information").gameObject;
		informationHeaderText = information.transform.Find("HeaderText").GetComponent<Text>();
		informationHeaderText.text = XLocalization.Get("LevelText") + " " + Level.currentLevel.number.ToString() + ": " + Level.currentLevel.name;
		informationDescriptionText = information.transform.Find("DescriptionText").GetComponent<Text>();
		informationDescriptionText.text = XLocalization.Get("MissionText") + " " + Mission.currentMissionData.number;

		specialAttack = transform.Find("SpecialAttack").gameObject;
		specialAttackIcon = specialAttack.transform.Find("SpecialAttackIcon").GetComponent<Image>();
		specialAttackActivateText = specialAttack.transform.Find("SpecialAttackActivateText").GetComponent<Text>();
		specialAttackActiveText = specialAttack.transform.Find("SpecialAttackActiveText").GetComponent<Text>();

		// These are snapshots taken at enable. enemiesKilled and health are overwritten every
		// frame by UpdateMedals.
		totalEnemies = Mission.enemiesBuilt;
        enemiesKilled = 0;

		health = Players.currentPlayer.lives;
		maxHealth = Players.currentPlayer.maxLives;

		// Update compares against these values and only rewrites the text when they change. The
		// two calls below fill the text once at the start.
		oldScore = Players.currentPlayer.score;
		oldCredits = User.details.credits;
		UpdateScore();
		UpdateCredits();

        timeInt = 0;
		if (Players.currentPlayer == null)
		{		
			Debug.LogWarning("[" + this + "] Init trying to calculate distance but there is no player!!!");
		}
		else
		{
			// The distance is measured only along z, from the player to the object named
			// Finishline.
			distanceToFinish = GameObject.Find("Finishline").transform.position.z - Players.currentPlayer.transform.position.z; 
			// Seconds become milliseconds before the int cast, so 95 units at 10 per second gives
			// 9500 ms.
			timeToBeatInt = (int) (distanceToFinish / Players.currentPlayer.maxSpeed.z * 1000);
		}
		timeToBeatString = Utils.ConvertTimeToStringMSS(timeToBeatInt);
		
		timeString = "0:00";
		
		InterfaceScript.instance.SetUpButtonsInHierarchy(gameObject);
		
		// Every direct child is hidden here; SkipSequence and the intro switch on the ones they
		// need.
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}

        Audio.StopAllMusic();
	}
	
	IEnumerator Sequence()
	{
        Debug.Log("[" + this + "] Sequence started.");
		sequenceInProgress = true;
		
		yield return new WaitForSeconds(0.75f);
		Audio.PlaySFX("Interface/Decoding");
		information.SetActive(true);
		InterfaceScript.instance.PlayXTweens(status);
		yield return new WaitForSeconds(0.25f);
		Audio.PlaySFX("Interface/GetReadyJingle");

		yield return new WaitForSeconds(2.5f);
		SkipSequence();

        Debug.Log("[" + this + "] Sequence ended.");
	}

	void SkipSequence()
	{
		information.SetActive(false);
		status.SetActive(false);
		brandingButton.SetActive(showBrandingButton);
		gamePauseButton.SetActive(true);
		score.SetActive(true);
		credits.SetActive(true);
		hearts.SetActive(true);
		specialAttack.SetActive(true);
		

		gameMusic = Audio.PlayMusic("Game");
		Audio.FadeAudio(gameMusic, Audio.FadeTypes.In, 1.5f);

		// The mission is started only here, at the end of the intro or at once when the intro is
		// skipped.
		Mission.Start();

		// The tutorial is scheduled only for level 1, mission 1 with tutorials enabled. It starts
		// 3 seconds after the mission begins.
		showTutorial = Settings.gameSpecifics.tutorials && Level.currentLevel.number == 1 && Mission.currentMissionData.number == 1;
		if (showTutorial)
		{
			Invoke("StartTutorialSequence", 3);
		}

		sequenceInProgress = false;
        sequenceRanOnce = true;        
	}
	
	void Update()
	{		        
		// Nothing on the HUD updates, and the pause keys are ignored, while Mission.active is
		// false.
		if (Mission.active)
		{
			if (Players.currentPlayer.score != oldScore)
			{
				UpdateScore();
				oldScore = Players.currentPlayer.score;
			}
			if (User.details.credits != oldCredits)
			{
				UpdateCredits();
				oldCredits = User.details.credits;
			}
			
			UpdateHearts();
			UpdateSpecialAttack();
			UpdateMedals();
			
			// Either key acts like pressing GamePauseButton, even while the tutorial hides that
			// button.
			if (Input.GetKeyUp(KeyCode.P) || Input.GetKeyUp(KeyCode.Escape))
			{
				InterfaceScript.instance.OnButton("GamePauseButton");
			}
		}
	}
	
	void UpdateScore()
	{
		scoreText.text = Players.currentPlayer.score.ToString();		
	}
	
	void UpdateCredits()
	{
		creditsText.text = User.details.credits + "©";
	}
	
	void UpdateHearts()
	{		
		// There are five slots, numbered 1 to 5. Slot i shows a full heart when lives >= i and an
		// empty frame when maxLives >= i. For example, lives 2 and maxLives 4 gives two full
		// hearts, four frames and slot 5 blank. Values above 5 still show only five.
		for (int i=1; i < 6; i++)
		{			
			hearts.transform.Find("Heart" + i.ToString()).gameObject.SetActive(Players.currentPlayer.lives >= i);
			hearts.transform.Find("Empty" + i.ToString()).gameObject.SetActive(Players.currentPlayer.maxLives >= i);
		}		
	}
	
	void UpdateSpecialAttack()
	{
		// There are three states: nothing held or active hides all three parts; an active attack
		// shows its status text; an attack that is held but not yet used shows the activate prompt
		// and its icon.
		if (Players.currentPlayer.specialAttack == SpecialAttacks.Types.None && !Players.currentPlayer.specialActive)
		{
			specialAttackActivateText.gameObject.SetActive(false);
			specialAttackIcon.gameObject.SetActive(false);
			specialAttackActiveText.gameObject.SetActive(false);
		}
		else if (Players.currentPlayer.specialActive)
		{
			specialAttackActivateText.gameObject.SetActive(false);
			specialAttackIcon.gameObject.SetActive(false);
			specialAttackActiveText.gameObject.SetActive(true);			
			// The localization key is built from the enum name, for example ShieldActive becomes
			// SpecialAttackShieldActiveText.
			string attackText = "SpecialAttack" + Players.currentPlayer.activeSpecialAttack.ToString() + "ActiveText";
			switch (Players.currentPlayer.activeSpecialAttack)
			{
				case SpecialAttacks.Types.ArtilleryStrike:
				case SpecialAttacks.Types.AirStrike:
				case SpecialAttacks.Types.Troops:
					int attackAmount = Players.currentPlayer.specialAttackAmount;
					specialAttackActiveText.text = XLocalization.Get(attackText) + "\n[" + attackAmount + "]";
					break;
				case SpecialAttacks.Types.Shield:
					attackAmount = Players.currentPlayer.specialAttackAmount;
					// For Shield the amount is shown with an s suffix, for example "[5s]".
					specialAttackActiveText.text = XLocalization.Get(attackText) + "\n[" + attackAmount + "s]";
					break;
				case SpecialAttacks.Types.Bomb:
					specialAttackActiveText.text = XLocalization.Get(attackText);
					break;
				default:
					specialAttackActiveText.text = string.Empty;
					break;
			}
		}
		else
		{
			specialAttackActivateText.gameObject.SetActive(true);
			specialAttackActivateText.text = XLocalization.Get("SpecialAttackActivateText");

			// Attack types without a case fall back to the PickUpRandom sprite.
			switch (Players.currentPlayer.specialAttack)
			{
				case SpecialAttacks.Types.AirStrike:
					specialAttackSpriteName = "PickUpA";
					break;
				case SpecialAttacks.Types.ArtilleryStrike:
					specialAttackSpriteName = "PickUpX";
					break;
				case SpecialAttacks.Types.Troops:
					specialAttackSpriteName = "PickUpT";
					break;
				case SpecialAttacks.Types.Bomb:
					specialAttackSpriteName = "PickUpB";
					break;
				case SpecialAttacks.Types.Shield:
					specialAttackSpriteName = "PickUpS";
					break;
				default:
					specialAttackSpriteName = "PickUpRandom";
					break;
			}
			specialAttackIcon.gameObject.SetActive(true);			
			specialAttackIcon.sprite = InterfaceScript.instance.GetSprite(specialAttackSpriteName); 
			specialAttackActiveText.gameObject.SetActive(false);			
		}
	}
	
	void UpdateMedals()
	{
        // These mirror the player's counters every frame; the time is then advanced below.
        enemiesKilled = Players.currentPlayer.enemiesKilled;
        health = Players.currentPlayer.lives;
		
		// Whole milliseconds are added each frame and the fraction is carried to the next, so a
		// 16.7 ms frame adds 16 and keeps 0.7.
		deltaTimeFloat += Time.deltaTime * 1000f;
		deltaTimeInt = (int)deltaTimeFloat;
		deltaTimeFloat -= deltaTimeInt;
		timeInt += deltaTimeInt;
		timeString = Utils.ConvertTimeToStringMSS(timeInt);
	}
    
    public void PickUp(PickUpScript pu)
	{
		Debug.Log("[" + this + "] PickUp received:" + pu + ", name: " + pu.name + ", type: " + pu.type.ToString() + ", name: " + pu.name);
		showPickup = true;
		pickUpHeaderText.text = XLocalization.Get("PickUp" + pu.type.ToString() + "HeaderText");
		pickUpDescriptionText.text = XLocalization.Get("PickUp" + pu.type.ToString() + "DescriptionText");
		// Both texts are first set from keys built from the type name. Score and Credits only
		// pulse their counter and show no banner. Lives replaces the texts with the small variant
		// when value is 1 and the big one otherwise. Any other type keeps the generic texts and
		// shows the banner.
		switch (pu.type)
		{
			case PickUps.Types.Score:
				InterfaceScript.instance.PlayXTweens(score);
				showPickup = false;
				break;
				
			case PickUps.Types.Credits:
				InterfaceScript.instance.PlayXTweens(credits);
				showPickup = false;
				break;
				
			case PickUps.Types.Lives:
				if (pu.value == 1)
				{
					pickUpHeaderText.text = XLocalization.Get("PickUpHealthSmallHeaderText");
					pickUpDescriptionText.text = XLocalization.Get("PickUpHealthSmallDescriptionText");
				}
				else
				{
					pickUpHeaderText.text = XLocalization.Get("PickUpHealthBigHeaderText");
					pickUpDescriptionText.text = XLocalization.Get("PickUpHealthBigDescriptionText");
				}
					
				break;
		}	
		// The banner is shown only for types that did not clear showPickup above.
		if (showPickup)
		{
			InterfaceScript.instance.UIElementsSetActive(pickUp, true);
			InterfaceScript.instance.PlayXTweens(pickUp);
		}
	}
	
	void StartTutorialSequence()
	{
		// The delayed call may arrive after the panel has been switched off. StartCoroutine cannot
		// run on an inactive object, so the tutorial is skipped in that case.
		if (gameObject.activeSelf)
		{
			StartCoroutine(TutorialSequence());
		}
	}
	
	IEnumerator TutorialSequence()
	{
        tutorialDone = false;

		gamePauseButton.SetActive(false);        
		// Music is turned down while the tutorial plays, and the user's volume is put back at its
		// end.
		musicVolume = Settings.audio.musicVolume;
		Settings.audio.musicVolume = 0.1f;
		
		tutorial.SetActive(true);
		// All steps start hidden so that Header, Movement, MovementDone, Fire and FireDone appear
		// one at a time.
		foreach (Transform child in tutorial.transform)
		{
			child.gameObject.SetActive(false);
		}
		
		tutorial.transform.Find("Header").gameObject.SetActive(true);
		Audio.PlaySFX("Interface/Hello");
		yield return new WaitForSeconds(2f);
		tutorial.transform.Find("Header").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		
		tutorial.transform.Find("Movement").gameObject.SetActive(true);
		Audio.PlaySFX("Interface/Next");
		yield return new WaitForSeconds(5f);
		tutorial.transform.Find("Movement").gameObject.SetActive(false);
		tutorial.transform.Find("MovementDone").gameObject.SetActive(true);
		yield return new WaitForSeconds(2f);
		tutorial.transform.Find("MovementDone").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		
		tutorial.transform.Find("Fire").gameObject.SetActive(true);
		Audio.PlaySFX("Interface/Next");
		yield return new WaitForSeconds(5f);		
        tutorial.transform.Find("Fire").gameObject.SetActive(false);        
        tutorial.transform.Find("FireDone").gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        tutorial.transform.Find("FireDone").gameObject.SetActive(false);        
		
		// After about 17 seconds of steps the tutorial closes and the volume is restored. The
		// pause button comes back half a second later.
		tutorial.SetActive(false);
		Settings.audio.musicVolume = musicVolume;
		
		yield return new WaitForSeconds(0.5f);		
		gamePauseButton.SetActive(true);

        tutorialDone = true;
    }
}
