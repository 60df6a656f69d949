/*
 * Logging-only ApiManagerScript implementation chosen when the branding resolves to this type.
 * Each call checks the keys it needs in aDataDictionary, then logs the values and a placeholder
 * call. Only GiveAward reaches further, passing an optional award name to ODRAnalytics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class XformApi : ApiManagerScript
{
	public override void ShowLeaderboards(Dictionary<string, object> aDataDictionary)
	{
        Debug.Log("[XformApi] ShowLeaderboards()");

		//Demands the following in aDataDictionary:
		//level = int
		//levelName = string
		

		if(!aDataDictionary.ContainsKey("level"))
		{
            Debug.Log("[XformApi] ShowLeaderboards(). Can't make the call since the dictionary needs a 'level' key.");
            return;
		}
        // The cast unboxes, so the value must be a boxed int; a long or string stored under
        // "level" throws InvalidCastException instead of logging.
        int level = (int)aDataDictionary["level"];

		if(!aDataDictionary.ContainsKey("levelName"))
		{
            Debug.Log("[XformApi] ShowLeaderboards(). Can't make the call since the dictionary needs a 'levelName' key.");
            return;
		}
        string levelName = (string)aDataDictionary["levelName"];

		Debug.Log("[XformApi] ShowLeaderboards() Level was: " + level + " Level name: " + levelName);

		Debug.Log("[XformApi] ShowLeaderboards() Making a fake call... Bleep! Bleep!");
	}
	
	public override void SubmitScore(Dictionary<string, object> aDataDictionary)
	{
		Debug.Log("[XformApi] SubmitScore()");

		//Demands the following in aDataDictionary:
		//score = int
		//level = int
		//levelName = string


		if(!aDataDictionary.ContainsKey("score"))
		{
            Debug.Log("[XformApi] SubmitScore(). Can't make the call since the dictionary needs a 'score' key.");
            return;
		}
        // Keys are checked in the order score, level, levelName, and the first missing one ends
        // the call. For example, {score=1200, level=3} logs the levelName message and submits
        // nothing.
        int score = (int)aDataDictionary["score"];

		if(!aDataDictionary.ContainsKey("level"))
		{
            Debug.Log("[XformApi] SubmitScore(). Can't make the call since the dictionary needs a 'level' key.");
            return;
		}
		int level = (int)aDataDictionary["level"];

		if(!aDataDictionary.ContainsKey("levelName"))
		{
            Debug.Log("[XformApi] SubmitScore(). Can't make the call since the dictionary needs a 'levelName' key.");
            return;
		}
        string levelName = (string)aDataDictionary["levelName"];

		Debug.Log("[XformApi] SubmitScore() Score was: " + score + " Level was: " + level + " Level name: " + levelName);

		Debug.Log("[XformApi] SubmitScore() Making a fake call... Bleep! Bleep!");
	}
	
	public override void GiveAward(Dictionary<string, object> aDataDictionary)
	{	
        Debug.Log("[XformApi] GiveAward()");
        
		//Demands the following in aDataDictionary:
		//awardID = int


		if(!aDataDictionary.ContainsKey("awardID"))
		{
            Debug.Log("[XformApi] GiveAward(). Can't make the call since the dictionary needs a 'awardID' key.");
            return;
		}
        int awardID = (int)aDataDictionary["awardID"];

        Debug.Log("[XformApi] GiveAward() AwardID was: " + awardID);

		Debug.Log("[XformApi] GiveAward() Making a fake call... Bleep! Bleep!");
		
		// awardName is optional and separate from awardID. When present it must be a string, and
		// it is reported as an achievement even though awardID was only logged.
		if (aDataDictionary.ContainsKey("awardName"))
			ODRAnalytics.AchievementGained((string)aDataDictionary["awardName"]);
	}
	
	public override void Track(Dictionary<string, object> aDataDictionary)
	{
        // The dictionary is never read, so any contents, including none, give the same two log
        // lines.
        Debug.Log("[XformApi] Track()");
        
		// Track some event at xformapi        
        Debug.Log("[XformApi] Track() Tracking something... Bleep! Bleep!");

	}

	public override void GameReady()
	{
		
	}

	/// <summary>
	/// Keeps the same null result as the base class, so no screenshot wait is provided.
	/// </summary>
	public override IEnumerator WaitForScreenShot()
	{
		return null;
	}

	public override void ApiCallback(string aString)
	{

	}

	public override void Test(string aCall)
	{

	}
}
