/*
 * Runs the game-over screen: each enable rebuilds its element references, shows the player's score
 * and credits, updates the best score, and hides every child so elements can be revealed in turn.
 * The timed Sequence coroutine, or the instant path in OnEnable, ends in CheckElements and
 * SkipSequence. CheckElements decides which offers (score submit, free gift, video, new player)
 * appear, and SkipSequence shows the navigation buttons. OnButton handles the offer buttons by
 * name and changes User.details.credits. UpdateCredits then refreshes the credits text and
 * re-checks whether the new-player offer is affordable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class GameOverPanel : MonoBehaviour 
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
	public bool highscore;	

	/// <summary>
	/// Counts enables of this component, because Init increments it each time. It drives the
	/// free-gift rhythm in CheckElements.
	/// </summary>
	public int gameOverCount;

	// UI Elements
	GameObject header;			
	GameObject gameOverQuitButton;
	GameObject gameOverPlayButton;			
	GameObject gameOverMissionSelectButton;		
	GameObject button;

	GameObject credits;
	Text creditsText;	
	
	GameObject score;
	Text scoreText;
	
	GameObject submitScore;
	GameObject submitScoreDone;

	[ReadOnly] public bool submitScoreAvailable = true;
	[ReadOnly] public bool submitScoreShow = true;

	GameObject watchVideo;
	GameObject watchVideoDone;

	[ReadOnly] public bool watchVideoAvailable = true;
	[ReadOnly] public bool watchVideoShow = true;
	public int videoCredits = 100;
	
	GameObject freeGift;
	GameObject freeGiftDone;
	Text freeGiftDoneText;

	public bool freeGiftAvailable = true;
	[ReadOnly] public bool freeGiftShow = true;
	[ReadOnly] public int giftCredits = 50;

	GameObject getPlayer;
	GameObject getPlayerDone;	

	public bool getPlayerAvailable = true;
	[ReadOnly] public bool getPlayerShow = true;
	public int getPlayerCost = 10;

	static Dictionary<string, int> ai;

		
	// Lifecycle
	void OnEnable()
	{
		Debug.Log("[" + this + "] OnEnable called.");
		Init();
		
		sequenceInProgress = false;
		
		// The sequence plays on the first enable. After that it plays again only if
		// sequenceRunOnce is false; otherwise what it shows and the buttons appear at once.
		if (!sequenceRanOnce || !sequenceRunOnce)
		{
			StartCoroutine("Sequence");
		}
		else
		{
			header.SetActive(true);
			score.SetActive(true);
			credits.SetActive(true);
			CheckElements();
			SkipSequence();
		}	
	}	
		
	// Custom
	void Init()
	{		
		header = transform.Find("Header").gameObject;		
		gameOverQuitButton = transform.Find("GameOverQuitButton").gameObject;
		gameOverPlayButton = transform.Find("GameOverPlayButton").gameObject;
		gameOverMissionSelectButton = transform.Find("GameOverMissionSelectButton").gameObject;
		brandingButton = transform.Find("BrandingButton").gameObject;

		credits = transform.Find("Credits").gameObject;
		creditsText = credits.GetComponent<Text>();			
		creditsText.text = User.details.credits + "©";
		
		score = transform.Find("Score").gameObject;
		scoreText = score.GetComponent<Text>();			
		scoreText.text = Players.currentPlayer.score.ToString();

		Players.StoreScoreToUserDetails(Players.currentPlayer);
		// StoreScoreToUserDetails runs first so User.progress.score holds this run's score before
		// the comparison. The test is strict, so equalling the best score is not a highscore.
		highscore = User.progress.score > User.progress.bestScore;
		if (highscore)
		{
			User.progress.bestScore = User.progress.score;
		}

		gameOverCount++;

		submitScore = transform.Find("SubmitScore").gameObject;
		submitScoreDone = transform.Find("SubmitScoreDone").gameObject;		

		watchVideo = transform.Find("WatchVideo").gameObject;
		watchVideoDone = transform.Find("WatchVideoDone").gameObject;		

		freeGift = transform.Find("FreeGift").gameObject;
		freeGiftDone = transform.Find("FreeGiftDone").gameObject;		
		freeGiftDoneText = freeGiftDone.transform.Find("Text").GetComponent<Text>();

		getPlayer = transform.Find("GetPlayer").gameObject;
		getPlayerDone = transform.Find("GetPlayerDone").gameObject;		
		
		InterfaceScript.instance.SetUpButtonsInHierarchy(gameObject);		
		
		// Only direct children are switched off; nested objects keep their own state for when
		// their parent is shown again.
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}

		Audio.StopAllMusic();

		BELBERIAAds.ForceAdOnNextShow();
	}
	
	IEnumerator Sequence()
	{
		sequenceInProgress = true;

		Audio.PlaySFX("Interface/GameOverJingle");
		
		// The steps wait 0.5, 1, 0.5 and 0.5 seconds, so the navigation buttons appear 2.5 seconds
		// after the jingle.
		yield return new WaitForSeconds(0.5f);
		InterfaceScript.instance.PlayXTweens(header);
		
		yield return new WaitForSeconds(1f);		
		score.SetActive(true);
		credits.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		CheckElements();
		
		yield return new WaitForSeconds(0.5f);
		SkipSequence();
	}
	
	void SkipSequence()
	{
		gameOverPlayButton.SetActive(true);
		gameOverQuitButton.SetActive(true);
		gameOverMissionSelectButton.SetActive(true);		
		brandingButton.SetActive(showBrandingButton);

		sequenceInProgress = false;
		// With sequenceRunOnce left true, this flag makes every later enable take the instant
		// branch in OnEnable.
		sequenceRanOnce = true;	
	}

	void CheckElements()
	{		
		submitScoreAvailable = Branding.allowSubmitScore;
		// Always set true, so the score offer depends only on Branding.allowSubmitScore.
		submitScoreShow = true;
		if (submitScoreAvailable && submitScoreShow)
		{
			InterfaceScript.instance.PlayXTweens(submitScore);	
		}		

		// gameOverCount was already incremented in Init, so the gift shows on the 1st, 4th, 7th
		// game over, and so on. For example, count 4 gives 4 % 3 == 1.
		freeGiftShow = gameOverCount % 3 == 1;
		if (freeGiftAvailable && freeGiftShow)
		{
			// Random.Range with ints excludes the upper bound, so the multiplier is 3 to 7 and the
			// gift is 30 to 70 credits.
			giftCredits = Random.Range(3, 8) * 10;
			freeGiftDoneText.text = XLocalization.Get("FreeGiftDoneText") + " +" + giftCredits.ToString() + " " + XLocalization.Get("CreditsText") + "!";
			InterfaceScript.instance.PlayXTweens(freeGift);	
		}
		
		watchVideoAvailable = Branding.showAdvertisement;
		watchVideoShow = true;
		if (watchVideoAvailable && watchVideoShow)
		{
			InterfaceScript.instance.PlayXTweens(watchVideo);	
		}		

		// Shows either the offer or its done state. With cost 10, 9 credits shows getPlayerDone
		// and 10 credits shows getPlayer.
		getPlayerShow = User.details.credits >= getPlayerCost;
		if (getPlayerAvailable && getPlayerShow)
		{
			InterfaceScript.instance.PlayXTweens(getPlayer);	
		}
		if (getPlayerAvailable && !getPlayerShow)
		{
			InterfaceScript.instance.PlayXTweens(getPlayerDone);	
		}
	}

	public void OnButton(GameObject aButton)
	{
		button = aButton;		
        // The name picks the switch case; a name with no case does nothing.
        OnButton(button.name);        
	}	

	public void OnButton(string aButtonName)
	{
		Debug.Log("[" + this + "] OnButton received: " + aButtonName) ;
		
		switch (aButtonName)
		{			
			case "SubmitScoreButton":				
				submitScore.SetActive(false);
				submitScoreDone.SetActive(true);

				var scoreData = new Dictionary<string, object>();
				scoreData.Add("score", Players.currentPlayer.score);
				scoreData.Add("level", 0);
				scoreData.Add("levelName", "Best Score");

				// post score to leaderboard
				ThirdPartyApi.SubmitScore(scoreData);

				Audio.PlaySFX("Interface/Select");
				break;
			
			case "WatchVideoButton":
				watchVideo.SetActive(false);
				// When Services.advertisement is set, only the rewarded ad is started here. No
				// credits are granted and the done marker stays hidden; UpdateCredits(true) is the
				// overload that turns that marker on.
				if (Services.advertisement)
				{
					BELBERIAAds.ShowRewardedAd();
				}
				else
				{
					InterfaceScript.instance.SetPanelActive("AdvertisementPanel", true);
					watchVideoDone.SetActive(true);
					User.details.credits += videoCredits;
					Achievements.SetAchievement("MoneyMan", User.details.credits);
					Audio.PlaySFX("Interface/Select");
					UpdateCredits();	
				}
				break;
			
			case "FreeGiftButton":
				freeGift.SetActive(false);
				freeGiftDone.SetActive(true);
				User.details.credits += giftCredits;
				Achievements.SetAchievement("MoneyMan", User.details.credits);
				Audio.PlaySFX("PickUps/PickUpCashBig");	
				UpdateCredits();
				break;
			
			case "GetPlayerButton":
				getPlayer.SetActive(false);
				getPlayerDone.SetActive(true);
				Audio.PlaySFX("Interface/Select");				
				InterfaceScript.instance.SetPanelActive("NewPlayerPanel", true);
				// Disabling this panel means the next enable runs Init again, which increments
				// gameOverCount and re-stores the score.
				InterfaceScript.instance.SetPanelActive("GameOverPanel", false);
				break;
		}
	}

	public void UpdateCredits()
	{
		UpdateCredits(false);
	}

	public void UpdateCredits(bool showDone)
	{		
		creditsText.text = User.details.credits + "©";

		// Same rule as in CheckElements, re-run because the credit total may have changed.
		getPlayerShow = User.details.credits >= getPlayerCost;
		if (getPlayerAvailable && getPlayerShow)
		{
			InterfaceScript.instance.PlayXTweens(getPlayer);	
		}
		if (getPlayerAvailable && !getPlayerShow)
		{
			InterfaceScript.instance.PlayXTweens(getPlayerDone);	
		}

		if (showDone)
		{
			watchVideoDone.SetActive(true);
		}
	}
	

}
