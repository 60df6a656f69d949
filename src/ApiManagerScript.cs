/*
 * Base MonoBehaviour for platform API bridges. Each virtual call either logs that no override
 * exists or does nothing, so a subclass only overrides the calls its platform supports.
 * ThirdPartyApi attaches one concrete subclass and forwards its data dictionaries to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ApiManagerScript : MonoBehaviour
{
	/// <summary>
	/// The key layout of aDataDictionary is defined by each override. The base class never reads
	/// the dictionary, so null is harmless here.
	/// </summary>
	public virtual void ShowLeaderboards(Dictionary<string, object> aDataDictionary)
	{
		Debug.Log("[ApiManagerScript] ShowLeaderBoards(). If you see this message then there is no suitable override for your specifi api. In short: this is the default call and nothing is done here.");
	}
	
	public virtual void SubmitScore(Dictionary<string, object> aDataDictionary)
	{
		Debug.Log("[ApiManagerScript] SubmitScore(). If you see this message then there is no suitable override for your specifi api. In short: this is the default call and nothing is done here.");
	}

	public virtual void GiveAward(Dictionary<string, object> aDataDictionary)
	{
		Debug.Log("[ApiManagerScript] GiveAward(). If you see this message then there is no suitable override for your specifi api. In short: this is the default call and nothing is done here.");
	}
	
	public virtual void Track(Dictionary<string, object> aDataDictionary)
	{
		Debug.Log("[ApiManagerScript] Track(). If you see this message then there is no suitable override for your specifi api. In short: this is the default call and nothing is done here.");
	}

	public virtual void GameReady()
	{
		
	}

	/// <summary>
	/// Returns null rather than an enumerator, so callers get nothing to iterate unless a subclass
	/// supplies one.
	/// </summary>
	public virtual IEnumerator WaitForScreenShot()
	{
		return null;
	}

	public virtual void ApiCallback(string aString)
	{

	}

	public virtual void Test(string aCall)
	{

	}
}
