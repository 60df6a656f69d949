/*
 * Each public method builds a new dictionary with an "event" name and one detail, the player or
 * achievement name, and passes it to Send, so the branding check sits in one place and callers
 * need not check it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game events sent through ThirdPartyApi.Track, only while the branding allows analytics.
/// </summary>
public static class ODRAnalytics
{
	public static void UnlockPlayer(string aPlayerName)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("event", "UnlockPlayer");
		data.Add("player", aPlayerName);
		Send(data);
	}

	public static void BuyPlayer(string aPlayerName)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("event", "BuyPlayer");
		data.Add("player", aPlayerName);
		Send(data);
	}

	public static void AchievementGained(string anAchievementName)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("event", "AchievementGained");
		data.Add("achievement", anAchievementName);
		Send(data);
	}

	static void Send(Dictionary<string, object> aDataDictionary)
	{
		if (!Branding.analytics)
		{
			// Only this branch reads the "event" key, so a dictionary without one throws here but
			// not when analytics is on.
			Debug.Log("[ODRAnalytics] Send(). Analytics is off in the branding. Event was: " + aDataDictionary["event"]);
			return;
		}

		ThirdPartyApi.Track(aDataDictionary);
	}
}
