/*
 * Keeps a persistent instance that copies Mission.currentMissionData each frame and exposes Quit,
 * Retry and Complete; Quit and Retry both call Mission.Retry(false).
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionScript : MonoBehaviour{
	private bool initialized;
	public MissionData currentMission;
	



	public static MissionScript instance{ get; private set; }
	void Awake(){
		if (initialized) {
			return;
		}
		DontDestroyOnLoad (gameObject);
		currentMission = Mission.currentMissionData;
		instance = this;
		initialized = true;
	}


	void Start () {

	}


	void Update(){
		currentMission = Mission.currentMissionData;
	}


	public void Quit(){
		Mission.Retry (false);
	}

	public void Retry(){
		Mission.Retry (false);
	}

	public void Complete(){
		Mission.Complete ();
	}
}
