/*
 * Runs the loading transition between mission selection and play. Each enable hides the children.
 * The Sequence coroutine then fades out, shows the loading label, closes MissionSelectPanel and
 * calls Mission.Retry. It polls each frame until Mission.missionBuilt is set, fades back in, opens
 * GamePanel and finally switches this panel off in SkipSequence. If the sequence has already run
 * and reruns are not allowed, SkipSequence closes the panel at once, without any rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingPanel : MonoBehaviour 
{
	// Internal
	[HideInInspector] public bool sequenceInProgress;
	[HideInInspector] public bool sequenceRanOnce;
	
	// Public
	public bool sequenceRunOnce = true;
	public bool sequenceSkippable = true;
		
	// Private
	GameObject fadeIn;
	GameObject fadeOut;
	GameObject label;
	Text labelText;
		
	
	// Lifecycle
	void OnEnable()	
	{
		Debug.Log("[" + this + "] OnEnable called.");           
        Init();

        sequenceInProgress = false;
		
		if (!sequenceRanOnce || !sequenceRunOnce)
		{
			StartCoroutine("Sequence");
		}
		else
		{
			SkipSequence();	
		}
	}
	
	
	// Custom
	public void Init()
	{
		fadeIn = transform.Find("FadeIn").gameObject;
		fadeOut = transform.Find("FadeOut").gameObject;
		label = transform.Find("Label").gameObject;
		labelText = label.GetComponent<Text>();
		labelText.text = XLocalization.Get("LoadingText");
		
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
	}
	
	IEnumerator Sequence()
	{
        Debug.Log("[" + this + "] Sequence started.");

		Audio.StopAllMusic();
		sequenceInProgress = true;
		
		InterfaceScript.instance.PlayXTweens(fadeOut);		

		yield return new WaitForSeconds(1f);
		label.SetActive(true);
		InterfaceScript.instance.SetPanelActive("MissionSelectPanel", false);
		
		yield return new WaitForSeconds(1f);
		// One dot is appended at each of three stages, so the label grows to the loading text plus
		// " . . .". Init resets it on the next enable.
		labelText.text = labelText.text + " .";
		Mission.Retry();
		
		yield return StartCoroutine(WaitForMissionBuilt());
		labelText.text = labelText.text + " .";
		
		yield return new WaitForSeconds(1f);
		labelText.text = labelText.text + " .";
		
		yield return new WaitForSeconds(0.5f);
		fadeOut.SetActive(false);
		label.SetActive(false);
		InterfaceScript.instance.PlayXTweens(fadeIn);
		
		yield return new WaitForSeconds(1f);

		InterfaceScript.instance.SetPanelActive("GamePanel", true);
		yield return new WaitForSeconds(1f);
		SkipSequence();

        Debug.Log("[" + name + "] Sequence ended.");
    }	
	
	void SkipSequence()
	{
		sequenceInProgress = false;
        sequenceRanOnce = true;
		InterfaceScript.instance.SetPanelActive("LoadingPanel", false);	
	}

	IEnumerator WaitForMissionBuilt()
	{
		while (!Mission.missionBuilt)
		{
			// yield return 0 waits a single frame before checking the flag again.
			yield return 0;
		}
	}	
}
