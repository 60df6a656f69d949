/*
 * Builds the list of player prefabs by loading every GameObject under Resources/Prefabs/Players
 * and keeping those that carry a PlayerScript; it also runs in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class PlayerSelectScript : MonoBehaviour {
	
	[ReadOnly]
	public List<GameObject> availablePlayersList;

	private void OnEnable () {
		List<GameObject> tList = new List<GameObject>();
		GameObject[] tPrefabs = Resources.LoadAll<GameObject>("Prefabs/Players");
		PlayerScript playerScript;
		foreach (GameObject go in tPrefabs) {
			playerScript = go.GetComponent<PlayerScript>();
			if (playerScript == null) {
				continue;
			}
			tList.Add(go);
		}
		// New prefabs are appended and existing entries are kept, so the serialized list never
		// shrinks here.
		foreach (GameObject go in tList) {
			if (!availablePlayersList.Contains(go)) {
				availablePlayersList.Add(go);
			}
		}
	}
}
