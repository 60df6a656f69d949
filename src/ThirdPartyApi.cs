/*
 * Static gateway to the branding-specific API component. Initialize looks up a type named after
 * the branding plus "Api" and attaches it to a new GameObject. The forwarding methods pass
 * dictionaries to it only while both apiAvailable and callsAllowed are true, and log instead
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ThirdPartyApi
{
	public static GameObject apiObject;
	public static ApiManagerScript api;
	/// <summary>
	/// Set only by Initialize, and only when a matching type is found.
	/// </summary>
	public static bool apiAvailable;
	public static bool callsAllowed = true;
	
	public static void Initialize()
	{
		Debug.Log("[Api] Initialize(). Initializing api");

		// For example, a branding named "Xform" resolves XformApi. When no such type exists,
		// apiAvailable keeps its default false and every forward just logs.
		System.Type apiType = System.Type.GetType(Branding.name + "Api");

		if(apiType != null)
		{
			apiObject = new GameObject("_" + Branding.name + "Api");
			api = apiObject.AddComponent(apiType) as ApiManagerScript;

			apiAvailable = true;
		}
			
        // Prevents all calls when running the game locally.
		callsAllowed = !Application.dataPath.Contains("file:///");

		Debug.Log("[Api] Available...");
	}

    public static void ShowLeaderboards(Dictionary<string, object> aDataDictionary)
	{
		if (apiAvailable && callsAllowed)
		{
			api.ShowLeaderboards(aDataDictionary);
		}
		else
		{
			Debug.Log("[ThirdPartyApi] ShowLeaderBoards(). No api available.");
		}
    }

	public static void SubmitScore(Dictionary<string, object> aDataDictionary)
	{
		if (apiAvailable && callsAllowed)
		{
			api.SubmitScore(aDataDictionary);
		}
		else
		{
			Debug.Log("[ThirdPartyApi] SubmitScore(). No api available.");
		}
    }

	public static void GiveAward(Dictionary<string, object> aDataDictionary)
	{
		if (apiAvailable && callsAllowed)
		{
			api.GiveAward(aDataDictionary);
		}
		else
		{
			Debug.Log("[ThirdPartyApi] GiveAward(). No api available.");
		}
    }

	public static void Track(Dictionary<string, object> aDataDictionary)
	{
		if (apiAvailable && callsAllowed)
		{
			api.Track(aDataDictionary);
		}
		else
		{
			Debug.Log("[ThirdPartyApi] Track(). No api available.");
		}
	}
}
