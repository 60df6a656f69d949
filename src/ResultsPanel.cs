/*
 * Shows the end-of-level results: header, score, credits and, when medals are enabled, three medal
 * rows for enemies, health and time. Init fills the texts, hides the medals and then hides every
 * child; Sequence reveals them over time, runs CheckElements, stores the score and then calls
 * SkipSequence to show the rest. Update refreshes the score text each frame, so medal bonuses
 * added during CheckElements appear as they are earned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ResultsPanel : MonoBehaviour {


	[HideInInspector]
	public bool sequenceInProgress = false;

	[HideInInspector]
	public bool sequenceRanOnce = false;

	public bool showBrandingButton = false;

	// Add your own locals here.
	public bool sequenceRunOnce = true;
	public bool sequenceSkippable = true;
	public int bonusAmount = 100;
	private GameObject brandingButton;
	private GameObject header;
	private GameObject credits;
	private Text creditsText;
	private GameObject score;
	private Text scoreText;
	private GamePanel gamePanelScript;
	private GameObject enemies;
	private GameObject health;
	private GameObject time;
	// Use this for initialization

	void OnEnable () {
		Debug.Log("[" + this + "] OnEnable called.");
		Init();
		sequenceInProgress = false;
		// The sequence runs on the first enable, or on every enable when sequenceRunOnce is false;
		// only the Sequence path calls StoreScoreToUserDetails.
		if (!sequenceRanOnce || !sequenceRunOnce) {
			StartCoroutine("Sequence");
		} else {
			SkipSequence();
		}
	}

	private void Init () {
		header = transform.Find("Header").gameObject;
		brandingButton = transform.Find("BrandingButton").gameObject;
		credits = transform.Find("Credits").gameObject;
		creditsText = credits.GetComponent<Text>();
		// Credits and score are written before the children are hidden, so they show the right
		// values when revealed.
		creditsText.text = User.details.credits.ToString() + "©";
		score = transform.Find("Score").gameObject;
		scoreText = score.GetComponent<Text>();
		scoreText.text = Players.currentPlayer.score.ToString();
		enemies = transform.Find("Enemies").gameObject;
		enemies.transform.Find("Medal").gameObject.SetActive(false);
		health = transform.Find("Health").gameObject;
		health.transform.Find("Medal").gameObject.SetActive(false);
		time = transform.Find("Time").gameObject;
		time.transform.Find("Medal").gameObject.SetActive(false);
		InterfaceScript.instance.SetUpButtonsInHierarchy(gameObject);
		Audio.StopAllMusic();
		// Every child starts hidden; Sequence or SkipSequence reveals them afterwards.
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}
	}

	private IEnumerator Sequence () {
		sequenceInProgress = true;
		Audio.PlaySFX("Interface/VictoryJingle");
		header.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		score.SetActive(true);
		credits.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		// CheckElements is awaited so the score is stored only after any medal bonuses have been
		// added.
		if (Settings.gameSpecifics.medals) {
			yield return StartCoroutine(CheckElements());
		}
		Players.StoreScoreToUserDetails(Players.currentPlayer);
		yield return new WaitForSeconds(1f);
		SkipSequence();
	}

	private void SkipSequence () {
		foreach (Transform child in transform) {
			// When medals are off, the three medal rows stay hidden and every other child is
			// shown.
			if (!Settings.gameSpecifics.medals && (child == enemies.transform || child == health.transform || child == time.transform)) {
				continue;
			} else {
				child.gameObject.SetActive(true);
			}
		}
		Audio.PlaySFX("PickUps/PickUp1");
		brandingButton.SetActive(showBrandingButton);
		sequenceInProgress = false;
		sequenceRanOnce = true;
	}
	
	// Update is called once per frame
	private void Update () {
		UpdateScore();
	}
	// Add your own methods here.
	private IEnumerator CheckElements () {
		bool medalObtained = false;
		gamePanelScript = InterfaceScript.instance.transform.Find("GamePanel").GetComponent<GamePanel>();
		yield return new WaitForSeconds(0.1f);
		InterfaceScript.instance.PlayXTweens(enemies);
		// The enemies medal needs every enemy killed; more than the total also counts.
		medalObtained = gamePanelScript.enemiesKilled >= gamePanelScript.totalEnemies;
		if (medalObtained) {
			Achievements.UpdateAchievement("MedalOfHonor");
		}
		enemies.transform.Find("ValueText").GetComponent<Text>().text = gamePanelScript.enemiesKilled.ToString() + " / " + gamePanelScript.totalEnemies.ToString();
		enemies.transform.Find("ValueText").GetComponent<Text>().color = (medalObtained) ? Color.white : Color.grey;
		Audio.PlaySFX("Interface/Next");
		yield return new WaitForSeconds(0.5f);
		enemies.transform.Find("Medal").gameObject.SetActive(medalObtained);
		if (medalObtained) Audio.PlaySFX("Interface/Trophy");
		if (medalObtained) Players.currentPlayer.score += bonusAmount;
		yield return new WaitForSeconds(0.25f);
		InterfaceScript.instance.PlayXTweens(health);
		// The health medal needs health at or above maximum.
		medalObtained = gamePanelScript.health >= gamePanelScript.maxHealth;
		if (medalObtained) {
			Achievements.UpdateAchievement("PurpleHeart");
		}
		health.transform.Find("ValueText").GetComponent<Text>().text = gamePanelScript.health.ToString() + " / " + gamePanelScript.maxHealth.ToString();
		health.transform.Find("ValueText").GetComponent<Text>().color = (medalObtained) ? Color.white : Color.grey;
		Audio.PlaySFX("Interface/Next");
		yield return new WaitForSeconds(0.5f);
		health.transform.Find("Medal").gameObject.SetActive(medalObtained);
		if (medalObtained) Audio.PlaySFX("Interface/Trophy");
		if (medalObtained) Players.currentPlayer.score += bonusAmount;
		yield return new WaitForSeconds(0.25f);
		InterfaceScript.instance.PlayXTweens(time);
		medalObtained = false;
		// The time medal needs a time no greater than the target, so an equal time still earns it.
		if (gamePanelScript.timeInt <= gamePanelScript.timeToBeatInt) {
			medalObtained = true;
			Achievements.UpdateAchievement("AchievementMedal");
		}
		time.transform.Find("ValueText").GetComponent<Text>().text = gamePanelScript.timeString +" / " + gamePanelScript.timeToBeatString;
		time.transform.Find("ValueText").GetComponent<Text>().color = (medalObtained) ? Color.white : Color.grey;
		Audio.PlaySFX("Interface/Next");
		yield return new WaitForSeconds(0.5f);
		time.transform.Find("Medal").gameObject.SetActive(medalObtained);
		if (medalObtained) Audio.PlaySFX("Interface/Trophy");
		if (medalObtained) Players.currentPlayer.score += bonusAmount;
	}

	private void UpdateScore () {
		scoreText.text = Players.currentPlayer.score.ToString();
	}
}
