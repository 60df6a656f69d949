/*
 * Shows a reward screen that drops a crate into a 3D player-select scene, then lets the user spend
 * credits to unlock a random player they don't own yet. OnEnable runs Init, which finds the UI
 * children, clears any earlier display model, fills the available and owned lists through
 * GetPlayers and then picks a candidate with ChoosePlayer. The Sequence coroutine, or SkipSequence
 * directly, then reveals the buttons. The public GetPlayer charges credits and clones the chosen
 * prefab into a stripped, rotating display model through BuildPlayer and SetMaterials, and Update
 * then grows that model's scale over about half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class NewPlayerPanel : MonoBehaviour
{
	[HideInInspector]
	public bool sequenceInProgress;
	[HideInInspector]
	public bool sequenceRanOnce;

	public bool showBrandingButton;
	
	private GameObject newPlayerHeaderText;
	public GameObject credits;
	private Text creditsText;

	private GameObject newPlayerInformation;
	private Text headerText;
	private Text descriptionText;

	private GameObject newPlayerPlayButton;
	private GameObject newPlayerGetButton;
	private GameObject newPlayerShareButton;
	private GameObject newPlayerCannotGetButton;
	private GameObject newPlayerBackButton;
	private GameObject newPlayerCancelButton;
	private GameObject brandingButton;

	/// <summary>
	/// Maps each available player's name prefix (the text before the first underscore) to its shop
	/// price; GetPlayers rebuilds it on every enable.
	/// </summary>
	private Dictionary<string, int> playersAndCost;

	[ReadOnly] public List<GameObject> availablePlayersList;
	[ReadOnly] public List<string> unlockedPlayersList;
	[ReadOnly] public List<string> ownedPlayersList;
	public List<GameObject> newPlayersList;
	/// <summary>
	/// When true, the crate sequence plays only while sequenceRanOnce is false; when false, it
	/// plays on every enable.
	/// </summary>
	public bool sequenceRunOnce = true;
	public bool sequenceSkippable = true;
	/// <summary>
	/// Amount that GetPlayer deducts and that SkipSequence writes into the Get and CannotGet button
	/// labels.
	/// </summary>
	public int getPlayerCost = 100;
	/// <summary>
	/// When set, GetPlayers prices every player at costOverrideAmount instead of its PlayerScript
	/// cost.
	/// </summary>
	public bool costOverride = true;
	public int costOverrideAmount = 100;

	public GameObject chosenPlayerGameObject;
	public GameObject newPlayerGameObject;
	public string newPlayerName;

	public Vector3 playerOrientation = new Vector3 (0, 135, 0);
	public Vector3 playerScale = new Vector3 (1, 1, 1);
	/// <summary>
	/// BuildPlayer first places the display model at this scale, and it is also the end point of
	/// the grow animation in Update.
	/// </summary>
	public Vector3 playerHighlightScale = new Vector3 (3, 3, 3);

	private GameObject playerSelect;
	private GameObject playersCamera;
	private GameObject playersGrid;

	private GameObject newPlayer;
	//Stuff disabled/enabled by code
	private GameObject newPlayerCrate;
	private GameObject newPlayerParachute;
	private GameObject newPlayerPlayer;
	private GameObject newPlayerEffect;
	/// <summary>
	/// currentScale and factor drive the grow animation in Update.
	/// </summary>
	public Vector3 currentScale;
	public float factor;

	/// <summary>
	/// Scene ambient light saved in OnEnable and put back in OnDisable, because the panel overrides
	/// it with grey while it is shown.
	/// </summary>
	private Color ambientColor;
	
	//
	// Events
	//

	private void OnEnable ()
	{
		Debug.Log ("[" + this + "] OnEnable called.");

		// Init must run first, because it resolves the child references and picks the candidate
		// that Sequence and SkipSequence use.
		Init ();
		ambientColor = RenderSettings.ambientLight;
		RenderSettings.ambientLight = Color.grey;
		
		sequenceInProgress = false;
		// Plays the animated crate drop unless it has already run and is set to run only once; in
		// that case the buttons appear straight away.
		if (!sequenceRanOnce || !sequenceRunOnce) {
			StartCoroutine ("Sequence");
		} else {
			SkipSequence ();
		}
	}

	private void OnDisable ()
	{
		RenderSettings.ambientLight = ambientColor;
	}

	//
	// Methods
	//

	void Init ()
	{
		// Each lookup needs a direct child with exactly this name; Find returns null otherwise,
		// and reading .gameObject from null throws.
		newPlayerHeaderText = transform.Find ("NewPlayerHeaderText").gameObject;
		credits = transform.Find ("Credits").gameObject;
		creditsText = credits.GetComponent<Text> ();

		//buttons
		newPlayerGetButton = transform.Find ("NewPlayerGetButton").gameObject;
		newPlayerPlayButton = transform.Find ("NewPlayerPlayButton").gameObject;
		newPlayerShareButton = transform.Find ("NewPlayerShareButton").gameObject;
		newPlayerCannotGetButton = transform.Find ("NewPlayerCannotGetButton").gameObject;
		newPlayerBackButton = transform.Find ("NewPlayerBackButton").gameObject;
		newPlayerCancelButton = transform.Find ("NewPlayerCancelButton").gameObject;
		brandingButton = transform.Find ("BrandingButton").gameObject;

		newPlayerInformation = transform.Find ("NewPlayerInformation").gameObject;
		headerText = newPlayerInformation.transform.Find ("HeaderText").GetComponent<Text> ();
		descriptionText = newPlayerInformation.transform.Find ("DescriptionText").GetComponent<Text> ();

		// The player-select scene is taken from under this panel if it is there, otherwise loaded
		// through Loader, and then parented here so its children can be found below.
		playerSelect = Utils.FindChild (this.gameObject, "PlayerSelect");
		if (playerSelect == null) {
			playerSelect = Loader.LoadGameObject ("2D/PlayerSelect");
		}
		if (playerSelect == null) {
			Debug.Log ("[NewPlayerPanel] PlayerSelect not loaded!!!");
		}
		playerSelect.transform.parent = this.gameObject.transform;
		playersCamera = playerSelect.transform.Find ("Camera").gameObject;
		playersGrid = playerSelect.transform.Find ("Grid").gameObject;
		newPlayer = playerSelect.transform.Find ("NewPlayer").gameObject;
		newPlayerCrate = newPlayer.transform.Find ("Crate").gameObject;
		newPlayerParachute = newPlayerCrate.transform.Find ("Parachute").gameObject;
		newPlayerPlayer = newPlayer.transform.Find ("Player").gameObject;
		newPlayerEffect = newPlayer.transform.Find ("Effect").gameObject;
		
		// Clears any player model left from an earlier enable so only the new one sits under the
		// Player node, with the materials that SetMaterials made for it.
		foreach (Transform child in newPlayerPlayer.transform) {
			foreach (MeshRenderer mesh in child.gameObject.GetComponentsInChildren<MeshRenderer> ()) {
				foreach (Material material in mesh.sharedMaterials) Destroy (material);
			}
			GameObject.Destroy (child.gameObject);
		}

		// Reset so Update does nothing until BuildPlayer makes a new display model, and so the
		// grow animation restarts from factor 0.
		newPlayerGameObject = null;
		currentScale = Vector3.zero;
		factor = 0;

		// GetPlayers must run before ChoosePlayer, which reads the available, unlocked and owned
		// lists that GetPlayers fills.
		GetPlayers ();
		ChoosePlayer ();
		
		// Requires an InterfaceScript on the panel's parent.
		transform.parent.GetComponent<InterfaceScript> ().SetUpButtonsInHierarchy (this.gameObject);
		
		// Every direct child starts hidden; Sequence, SkipSequence and GetPlayer then switch on
		// only the pieces each stage needs.
		foreach (Transform child in transform) {
			child.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Runs the reveal in order: a white flash, the player-select scene and header tween, the crate
	/// drop, a landing effect, then the parachute bursting, and finally SkipSequence shows the
	/// buttons. With a 4-second drop and two 1-second pauses, the buttons appear about 6 seconds
	/// after enable.
	/// </summary>
	IEnumerator Sequence ()
	{
		Debug.Log ("[" + this + "] Sequence started.");
		
		sequenceInProgress = true;
		
		//pre
		InterfaceScript.instance.fade.Fade ("WhiteFlash");
		playerSelect.SetActive (true);
		playersCamera.SetActive (true);
		playersGrid.SetActive (true);
		InterfaceScript.instance.PlayXTweens (newPlayerHeaderText);
		Audio.PlaySFX ("Interface/Hello");

		//main
		newPlayer.SetActive (true);
		// The crate is shown with no model inside; the Player node stays hidden until GetPlayer.
		newPlayerPlayer.SetActive (false);
		// Waits for the whole crate drop before the landing effects.
		yield return StartCoroutine (CrateSequence ());
		
		//post
		Vector3 landingPosition = newPlayerCrate.transform.position;
		landingPosition.z = 0;
		GameObject crateLanding = Effects.Create ("Effects/Misc/CrateLanding_PS", landingPosition);
		// Effects are moved to the PlayerSelect layer, the same layer that BuildPlayer gives the
		// display model.
		crateLanding.SetLayerRecursively (LayerMask.NameToLayer ("PlayerSelect"));
		Audio.PlaySFX ("Effects/ObjectBounce1");
		yield return new WaitForSeconds (1f);
		
		newPlayerParachute.SetActive (false);
		GameObject parachuteDisperse = Effects.Create ("Effects/Projectiles/ProjectileDisperse_PS", newPlayerParachute.transform.position);
		parachuteDisperse.SetLayerRecursively (LayerMask.NameToLayer ("PlayerSelect"));
		Audio.PlaySFX ("Interface/ScrollUp");
		yield return new WaitForSeconds (1f);
		
		SkipSequence ();
		
		Debug.Log ("[" + this.name + "] Sequence ended.");
	}
	
	/// <summary>
	/// Final state of the reveal, also called directly when the sequence is skipped. It refreshes
	/// the credits, shows Get and Cancel, and writes the price into both the Get and CannotGet
	/// labels; for example, a GetButtonText of Get with a cost of 100 gives Get 100. The CannotGet
	/// button stays hidden here.
	/// </summary>
	void SkipSequence ()
	{
		UpdateCredits ();
		newPlayerGetButton.SetActive (true);
		newPlayerGetButton.transform.Find ("Text").GetComponent<Text> ().text = XLocalization.Get ("GetButtonText") + " " + getPlayerCost;
		newPlayerCannotGetButton.transform.Find ("Text").GetComponent<Text> ().text = XLocalization.Get ("GetButtonText") + " " + getPlayerCost;
		newPlayerCancelButton.SetActive (true);
		brandingButton.SetActive (showBrandingButton);
		Audio.PlaySFX ("Interface/HiddenPackage");
	}

	/// <summary>
	/// factor rises by 2 per second, so at 60 frames per second it gains about 0.033 a frame and
	/// reaches 1 after roughly 30 frames. The model, built at highlight scale, drops to near
	/// playerScale on the first frame and grows back from there. The last step can push factor just
	/// past 1, but Lerp clamps t, so the model ends exactly at playerHighlightScale and the check
	/// then stops further updates.
	/// </summary>
	void Update ()
	{
		// perform part of a pop out and place animation
		if (newPlayerGameObject != null && factor <= 1) {
			factor += Time.deltaTime * 2f;
			currentScale = Vector3.Lerp (playerScale, playerHighlightScale, factor);
			newPlayerGameObject.transform.localScale = currentScale;
		}
	}

	public void GetPlayer ()
	{
		// With a candidate chosen, this charges getPlayerCost, builds and describes the model,
		// records its name as owned in both the user progress and the local list, and updates the
		// PackRat, Collector and Hoarder achievements. With nothing left to unlock, it instead
		// grants 200 credits, sets MoneyMan to the new total and saves.
		if (chosenPlayerGameObject != null) {
			User.details.credits -= getPlayerCost;
			BuildPlayer ();
			DisplayPlayerInformation ();
			// newPlayerName is set inside BuildPlayer, so BuildPlayer must run before this line.
			User.progress.playersOwned.Add (newPlayerName);
			ownedPlayersList.Add (newPlayerName);
			
			Achievements.UpdateAchievement (new string[3]{"PackRat", "Collector", "Hoarder"});
			ODRAnalytics.UnlockPlayer (newPlayerName);
		} else {
			User.details.credits += 200;
			Achievements.SetAchievement ("MoneyMan", User.details.credits);
			User.Save ();
		}
		newPlayerEffect.SetActive (true);
		newPlayerEffect.PlayInChildren ();

		UpdateCredits ();

		// Swaps the crate for the Player node that holds the model BuildPlayer parented there; Get
		// and Cancel are then replaced by Play, Back and Share.
		newPlayerCrate.SetActive (false);
		newPlayerPlayer.SetActive (true);
		newPlayer.SetActive (true);
		//
		newPlayerGetButton.SetActive (false);
		newPlayerCancelButton.SetActive (false);
		newPlayerPlayButton.SetActive (true);
		newPlayerBackButton.SetActive (true);
		newPlayerShareButton.SetActive (true);
	}

	/// <summary>
	/// Shows the credits label with its tween and writes the balance followed by a © sign; for
	/// example, 350 credits reads 350©.
	/// </summary>
	void UpdateCredits ()
	{
		credits.SetActive (true);
		InterfaceScript.instance.PlayXTweens (credits);
		creditsText.text = User.details.credits + "©";
	}
	
	/// <summary>
	/// Clones the chosen prefab into a display-only model under the Player node. Unlisted
	/// components are removed, the model is set to the highlight scale and orientation, it gets
	/// white-based material copies, and a Rotator spins it about Y at speed 180.
	/// </summary>
	void BuildPlayer ()
	{
		if (chosenPlayerGameObject == null) {
			Debug.LogWarning ("[" + this + "] BuildPlayers Prefabs/Players/" + chosenPlayerGameObject.name + "_Prefab not loaded!");
		}
		// The prefab's PlayerScript is switched off before cloning so the copy starts with it
		// disabled, and switched back on once the copy is configured, which leaves the prefab as
		// it was.
		PlayerScript player = chosenPlayerGameObject.GetComponent<PlayerScript> ();
		player.enabled = false;
		var newGO = Instantiate (chosenPlayerGameObject, transform.position, transform.rotation);
		// Names the clone by the prefab name up to the first underscore; for example, Robot_Prefab
		// becomes Robot, and a name with no underscore is kept whole.
		newGO.name = chosenPlayerGameObject.name.Split ('_') [0];
		newGO.SetLayerRecursively (LayerMask.NameToLayer ("PlayerSelect"));
		// kill the rest of the player's script, purely for the viewer
		List<string> allowedComponents = new List<string> ();
		allowedComponents.Add ("Transform");
		allowedComponents.Add ("MeshFilter");
		allowedComponents.Add ("MeshRenderer");
		allowedComponents.Add ("AudioSource");
		// Components are matched by exact type name, so any type not in the list, including
		// subclasses of the allowed ones, is destroyed; Destroy takes effect at the end of the
		// frame.
		Component[] components = newGO.GetComponentsInChildren (typeof(Component));
		foreach (Component component in components) {
			string name = component.GetType ().Name;
			if (!allowedComponents.Contains (name)) {
				Destroy (component);
			}
		}


		Transform playerTransform = newGO.GetComponent<Transform> ();
		playerTransform.SetParent(newPlayerPlayer.transform);
		playerTransform.localScale = playerHighlightScale;
		playerTransform.localEulerAngles = playerOrientation;
		playerTransform.localPosition = new Vector3 (0, 0, 0);
		
		// The material copies made here are the ones Init destroys on the next enable.
		SetMaterials (newGO, false);
		

		Rotator rotator = newGO.AddComponent<Rotator> ();
		rotator.speed = 180;
		rotator.axis = Rotator.Axis.Y;
		rotator.enabled = true;
		//
		player.enabled = true;
		newPlayerGameObject = newGO;
		// Same prefix as the clone's name; GetPlayer and DisplayPlayerInformation key on it.
		newPlayerName = newPlayerGameObject.name.Split ('_') [0];
	}

	/// <summary>
	/// Looks up name-specific keys such as RobotHeaderText. When the lookup returns the key
	/// unchanged, the entry counts as missing and the generic PlayerDefault text is used instead.
	/// </summary>
	void DisplayPlayerInformation ()
	{
		newPlayerInformation.SetActive (true);
		headerText.text = XLocalization.Get (newPlayerName + "HeaderText");
		if (headerText.text == newPlayerName + "HeaderText") {
			headerText.text = XLocalization.Get ("PlayerDefaultHeaderText");
		}
		descriptionText.text = XLocalization.Get (newPlayerName + "DescriptionText");
		if (descriptionText.text == newPlayerName + "DescriptionText") {
			descriptionText.text = XLocalization.Get ("PlayerDefaultDescriptionText");
		}
	}

	/// <summary>
	/// Reduces each object to its name prefix before the first underscore, keeping order and
	/// duplicates.
	/// </summary>
	List<string> ConvertToStringList (List<GameObject> anObjectList)
	{
		List<string> aStringList = new List<string> ();
		foreach (GameObject anObject in anObjectList) {
			aStringList.Add (anObject.name.Split ('_') [0]);
		}
		return aStringList;
	}

	/// <summary>
	/// Drops the crate from local y 20 to 0 at z -3. factor rises by 0.25 per second, so the fall
	/// takes 4 seconds; after 2 seconds, for example, factor is 0.5 and y is 10. Lerp clamps at
	/// factor 1, which gives exactly y 0 and ends the loop. This local factor is separate from the
	/// field that drives Update.
	/// </summary>
	IEnumerator CrateSequence ()
	{
		Vector3 startPos = new Vector3 (0, 20f, -3);
		Vector3 endPos = new Vector3 (0, 0f, -3);
		float factor = 0;
		newPlayerCrate.transform.localPosition = startPos;
		newPlayerCrate.SetActive (true);
		newPlayerParachute.SetActive (true);
		while (newPlayerCrate.transform.localPosition.y > endPos.y) {
			factor += Time.deltaTime * 0.25f;
			newPlayerCrate.transform.localPosition = Vector3.Lerp (startPos, endPos, factor);
			// Returning 0 resumes the loop on the next frame.
			yield return 0;
		}
	}

	void GetPlayers ()
	{
		// Copies the scene's available list and the user's owned names, so later additions here
		// don't alter the lists they came from.
		availablePlayersList = new List<GameObject> (playerSelect.GetComponent<PlayerSelectScript> ().availablePlayersList);
		//get everything unlocked
		unlockedPlayersList = ConvertToStringList (availablePlayersList);
		//get everything owned
		ownedPlayersList = new List<string> (User.progress.playersOwned);
		//if the current selected player is default and not in the list, then add it
		if (!ownedPlayersList.Contains (User.details.player.Split ('_') [0])) {
			Debug.LogWarning ("[" + this + "] Current player was not owned! Adding to user progress playersOwned...");
			User.progress.playersOwned.Add (User.details.player.Split ('_') [0]);
			ownedPlayersList.Add (User.details.player.Split ('_') [0]);
		} else {
			Debug.LogWarning ("[" + this + "] Current player was already owned! Please check here and remove this functionality!");
		}
		// getting all the available players gameobjects and matching them to their costs for the shop
		playersAndCost = new Dictionary<string, int> ();
		PlayerScript playerScript;
		foreach (GameObject availablePlayer in availablePlayersList) {
			playerScript = availablePlayer.GetComponent<PlayerScript> ();
			if (playerScript == null) {
				continue;
			}
			if (costOverride) {
				playersAndCost [availablePlayer.name.Split ('_') [0]] = costOverrideAmount;
			} else {
				playersAndCost [availablePlayer.name.Split ('_') [0]] = playerScript.cost;
			}
		}
	}

	/// <summary>
	/// Gathers the available players whose name prefix is not owned and picks one at random.
	/// </summary>
	void ChoosePlayer ()
	{
		chosenPlayerGameObject = null;
		
		// Cleared so that candidates don't pile up across enables.
		newPlayersList.Clear ();
		string playerName;
		foreach (GameObject player in availablePlayersList) {
			playerName = player.name.Split ('_') [0];
			if (unlockedPlayersList.Contains (playerName) && !ownedPlayersList.Contains (playerName)) {
				newPlayersList.Add (player);
			}
		}
			
		// The integer Range excludes its maximum, so with 3 candidates the index is 0, 1 or 2.
		// With none, chosenPlayerGameObject stays null and GetPlayer takes its credit-bonus
		// branch.
		int randomPlayer = UnityEngine.Random.Range (0, newPlayersList.Count);

		if (newPlayersList.Count > 0) {
			chosenPlayerGameObject = newPlayersList [randomPlayer];
		} else {
			Debug.LogWarning ("NewPlayersList empty, nothing to chose from! Maybe everything is owned already?");
		}
	}
	
	void SetMaterials (GameObject go, bool aGreyScale)
	{
		// get all the meshes
		MeshRenderer[] meshes = go.GetComponentsInChildren<MeshRenderer> ();
		
		// every mesh's material is stored here
		Dictionary<MeshRenderer, Material[]> sourceMaterials = new Dictionary<MeshRenderer, Material[]> ();
		
		// for each mesh we'll clone the material and set it 
		foreach (MeshRenderer mesh in meshes) {
			// get the material
			Material[] sharedMaterials = mesh.sharedMaterials;
			// store it into each mesh
			sourceMaterials [mesh] = sharedMaterials;
			// create a list of materials
			Material[] instanceMaterials = new Material[sharedMaterials.Length];
			// we need to index them
			int index = -1;
			foreach (Material material in sourceMaterials[mesh]) {
				// increment the index
				index++;
				// make an actual unique copy
				Material instanceMaterial = Instantiate (material);
				// default the color to white, so it's not shaded
				instanceMaterial.SetColor ("_Color", Color.white);
				// Only this renderer's material list is replaced with the copies, so the prefab's
				// own materials keep their colours.
				instanceMaterial.SetColor ("_EmissionColor", new Color (0.7f, 0.7f, 0.7f));
				instanceMaterials [index] = instanceMaterial;
			}
			//set materials on mesh
			mesh.sharedMaterials = instanceMaterials;
		}
	}

}
