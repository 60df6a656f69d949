/*
 * Keeps a persistent instance that copies Level.currentLevel every frame.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour{
	private bool initialized;
	public LevelData currentLevel;
	



	public static LevelScript instance{ get; private set; }
	void Awake(){
		if (initialized) {
			return;
		}
		DontDestroyOnLoad (gameObject);
		currentLevel = Level.currentLevel;
		instance = this;
		initialized = true;
	}


	void Start () {

	}


	void Update(){
		currentLevel = Level.currentLevel;
	}
}
