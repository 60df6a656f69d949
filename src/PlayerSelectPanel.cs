/*
 * Runs a player-select screen that shows every player prefab as a 3D model in a row and lets the
 * user buy or pick one. Init finds the UI pieces, reads the available prefabs, owned list and
 * costs, then spawns stripped-down model copies, grey-shaded when unowned. Each frame, Update
 * keeps a 2D ScrollRect and the 3D row in step and snaps the row to the nearest slot once
 * scrolling stops. Any model near the centre is selected, which sets its texts and picks one of
 * the Play, Buy or CannotBuy buttons. The scene ambient light is set to grey while the panel is
 * enabled and restored when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PlayerSelectPanel : MonoBehaviour {

	[HideInInspector]
	public bool sequenceInProgress = false;
	[HideInInspector]
	public bool sequenceRanOnce = false;
	public bool showBrandingButton = false;
	// Add your own locals here.
	public bool sequenceRunOnce = true;
	public bool sequenceSkippable = true;
	private Vector3 currentScale = Vector3.one;
	private GameObject brandingButton;
	private GameObject playerSelectPlayButton;
	private GameObject playerSelectBuyButton;
	private GameObject playerSelectCannotBuyButton;
	private GameObject playerSelectBackButton;
	private GameObject credits;
	private Text creditsText;
	private GameObject amount;
	private Text amountText;
	private GameObject button;
	private GameObject players2D;
	private ScrollRect scrollRect;
	private RectTransform playerButtons;
	/// <summary>
	/// Scratch values that Update rewrites for every model each frame.
	/// </summary>
	private float scrollVelocity;
	private float xPos;
	private float factor;
	public Material lockedMaterial;
	private MeshRenderer[] meshRenderers;
	/// <summary>
	/// Maps each renderer to the shared materials it had before SetMaterials replaced them; rebuilt
	/// on every SetMaterials call.
	/// </summary>
	private Dictionary<MeshRenderer, Material[]> sourceMaterials;
	private Material[] newMaterials;
	public bool costOverride = false;
	public int costOverrideAmount = 250;
	/// <summary>
	/// Cost per player, keyed by the part of the prefab name before the first underscore.
	/// </summary>
	private Dictionary<string, int> playersAndCost;
	[ReadOnly]
	public List<GameObject> availablePlayersList;
	[ReadOnly]
	public List<string> unlockedPlayersList;
	[ReadOnly]
	public List<string> ownedPlayersList;
	public string currentPlayerString;
	/// <summary>
	/// Index of the focused model in the row; row position is -playerSpacing * playersIndex.
	/// </summary>
	public int playersIndex;
	public int playersMax;
	public string playerName;
	public GameObject playerGameObject;
	private Text playerHeaderText;
	private Text playerDescriptionText;
	public float playerSpacing = 10f;
	public Vector3 playerOrientation = new Vector3(0f, 135f, 0f);
	public Vector3 playerHighlightRotation = new Vector3(0f, 90f, 0f);
	public Vector3 playerScale = new Vector3(1f, 1f, 1f);
	public Vector3 playerHighlightScale = new Vector3(2f, 2f, 2f);
	private GameObject playerSelect;
	private GameObject playersCamera;
	private GameObject playersGrid;
	private GameObject playersPlayers;
	private Vector3 startPos = Vector3.zero;
	public Vector3 endPos = Vector3.zero;
	private float speed = 10f;
	private bool lerpToGrid;
	private float startTime;
	private float journeyLength;
	private float distCovered;
	private float fracJourney;
	private Vector3 newPosVector = Vector3.zero;
	public float currentX;
	public int roundedInt;
	private Color ambientColor;

	void OnEnable () {
		Debug.Log("[" + this + "] OnEnable called.");
		Init();
		// The ambient light is saved before being overwritten so OnDisable can restore it.
		ambientColor = RenderSettings.ambientLight;
		RenderSettings.ambientLight = Color.grey;
		sequenceInProgress = false;
		// The sequence runs on the first enable, or on every enable when sequenceRunOnce is false.
		if (!sequenceRanOnce || !sequenceRunOnce) {
			StartCoroutine("Sequence");
		} else {
			SkipSequence();
		}
	}

	void OnDisable () {
		RenderSettings.ambientLight = ambientColor;
	}

	/// <summary>
	/// Order matters here: players must be read before the current index is searched, and
	/// playersMax must be set before UpdatePlayerLocation and any snap clamp use it.
	/// </summary>
	private void Init () {
		brandingButton = transform.Find("BrandingButton").gameObject;
		playerSelectPlayButton = transform.Find("PlayerSelectPlayButton").gameObject;
		playerSelectBuyButton = transform.Find("PlayerSelectBuyButton").gameObject;
		playerSelectCannotBuyButton = transform.Find("PlayerSelectCannotBuyButton").gameObject;
		playerSelectBackButton = transform.Find("PlayerSelectBackButton").gameObject;
		credits = GameObject.Find("Credits");
		creditsText = credits.GetComponent<Text>();
		amount = GameObject.Find("Amount");
		amountText = amount.GetComponent<Text>();
		playerHeaderText = transform.Find("Player/PlayerHeaderText").GetComponent<Text>();
		playerDescriptionText = transform.Find("Player/PlayerDescriptionText").GetComponent<Text>();
		players2D = transform.Find("Players2D").gameObject;
		scrollRect = players2D.transform.Find("Scrollview").GetComponent<ScrollRect>();
		playerButtons = scrollRect.transform.Find("PlayerButtons").gameObject.GetComponent<RectTransform>();
		playerButtons.sizeDelta = new Vector2(5000f, 64f);
		// An existing PlayerSelect child is reused; otherwise one is loaded and attached to this
		// panel.
		playerSelect = Utils.FindChild(gameObject, "PlayerSelect");
		if (playerSelect == null) {
			playerSelect =  Loader.LoadGameObject("2D/PlayerSelect");
		}
		playerSelect.transform.parent = gameObject.transform;
		playerSelect.transform.Find("NewPlayer").gameObject.SetActive(false);
		playersCamera = playerSelect.transform.Find("Camera").gameObject;
		playersGrid = playerSelect.transform.Find("Grid").gameObject;
		playersPlayers = playerSelect.transform.Find("Players").gameObject;
		GetPlayers();
		// User.details.player is reduced to its prefix before the first underscore, e.g.
		// "Tank_Prefab" gives "Tank", to match the model names. If no prefab matches, playersIndex
		// keeps its previous value.
		currentPlayerString = User.details.player.Split('_')[0];
		for (int i = 0; i < availablePlayersList.Count; i++) {
			if (availablePlayersList[i].name.Split('_')[0] == currentPlayerString) {
				playersIndex = i;
				break;
			}
		}
		playersMax = availablePlayersList.Count;
		UpdatePlayerLocation();
		if (lockedMaterial == null) {
			lockedMaterial = Loader.LoadMaterial("Effects/Locked_Material", true);
		}
		BuildPlayers();
		transform.parent.GetComponent<InterfaceScript>().SetUpButtonsInHierarchy(gameObject);
		// Every child starts hidden; Sequence or SkipSequence reveals them afterwards.
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Waits only a tiny moment before doing the same work as SkipSequence, so the reveal happens
	/// on a later frame.
	/// </summary>
	private IEnumerator Sequence () {
		Debug.Log("[" + this + "] Sequence started.");
		sequenceInProgress = true;
		yield return new WaitForSeconds(0.0001f);
		SkipSequence();
		Debug.Log("[" + name + "] Sequence ended.");
	}

	/// <summary>
	/// Children with "Button" in their name stay hidden here; SelectPlayer later switches on the
	/// Play, Buy or CannotBuy button for the focused model.
	/// </summary>
	private void SkipSequence () {
		foreach (Transform child in transform) {
			if (child.name.Contains("Button")) continue;
			child.gameObject.SetActive(true);
		}
		playersCamera.SetActive(true);
		playersGrid.SetActive(true);
		playersPlayers.SetActive(true);
		playerSelectBackButton.SetActive(false);
		brandingButton.SetActive(showBrandingButton);
		sequenceInProgress = false;
		sequenceRanOnce = true;
	}
	
	// Update is called once per frame
	private void Update () {
		// The 2D content and the 3D row are linked by a factor of 10: content x 100 puts the row
		// at 10, and row x -20 puts the content at -200. While the user drags or the scroll is
		// fast, the row follows the content; otherwise the content follows the row.
		scrollVelocity = Mathf.Abs(scrollRect.velocity.x);
		if (scrollVelocity > 50f || Input.GetMouseButton(0)) {
			lerpToGrid = false;
			playersPlayers.transform.localPosition = new Vector3(playerButtons.localPosition.x * 0.1f, 0f, 0f);
		} else {
			// InitLerp runs once per stop, because it sets lerpToGrid and a new drag clears it.
			if (!lerpToGrid) {
				InitLerp();
			}
			playerButtons.localPosition = new Vector3(playersPlayers.transform.localPosition.x * 10f, 0f, 0f);
		}
		if (lerpToGrid) {
			UpdateLerp();
		}
		foreach (Transform child in playersPlayers.transform) {
			// Distance from world x 0 drives the look: up to 2 the model gets the highlight scale
			// and spins; between 2 and 5 the scale blends, e.g. 3.5 gives factor 0.5, halfway from
			// highlight to normal scale; beyond 5 it gets normal scale and orientation.
			xPos = Mathf.Abs(child.position.x);
			if (xPos <= 2f) {
				currentScale = playerHighlightScale;
				// Called each frame for every model within 5 units, but SelectPlayer returns at
				// once when the model is already selected.
				SelectPlayer(child.gameObject);
				child.transform.Rotate(playerHighlightRotation * Time.unscaledDeltaTime);
			} else if (xPos > 2f && xPos < 5f) {
				factor = (xPos - 2f) / 3f;
				currentScale = Vector3.Lerp(playerHighlightScale, playerScale, factor);
				SelectPlayer(child.gameObject);
			} else {
				currentScale = playerScale;
				child.localEulerAngles = playerOrientation;
			}
			child.localScale = currentScale;
		}
		UpdateCredits();
	}
	// Add your own methods here.
	public void OnButton(GameObject aButton) {
		button = aButton;
		OnButton(button.name);
	}

	/// <summary>
	/// Buttons are routed by GameObject name; unknown names are ignored.
	/// </summary>
	public void OnButton(string aButtonName) {
		Debug.Log("[" + this + "] OnButton received: " + aButtonName);
		switch (aButtonName) {
			case "PlayerSelectBuyButton":
				SelectPlayer(playerGameObject);
				Audio.PlaySFX("Interface/Buy");
				break;
			case "PlayerNextButton":
				// Next and Previous keep the index within 0 to playersMax - 1, e.g. with 4 players
				// index 3 stays 3 on Next.
				playersIndex = Mathf.Min(playersIndex + 1, playersMax - 1);
				UpdatePlayerLocation();
				Audio.PlaySFX("Interface/Select");
				break;
			case "PlayerPreviousButton":
				playersIndex = Mathf.Max(0, playersIndex - 1);
				UpdatePlayerLocation();
				Audio.PlaySFX("Interface/Select");
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Copies the prefab list from PlayerSelectScript, so later changes here do not touch that
	/// component's list.
	/// </summary>
	private void GetPlayers () {
		availablePlayersList = new List<GameObject>(playerSelect.GetComponent<PlayerSelectScript>().availablePlayersList);
		unlockedPlayersList = ConvertToStringList(availablePlayersList);
		ownedPlayersList = new List<string>(User.progress.playersOwned);
		// The current player is added to both the stored progress and the local owned list so it
		// always appears owned.
		if (!ownedPlayersList.Contains(User.details.player.Split('_')[0])) {
			Debug.LogWarning("[" + this + "] Current player was not owned! Adding to user progress playersOwned...");
			User.progress.playersOwned.Add(User.details.player.Split('_')[0]);
			ownedPlayersList.Add(User.details.player.Split('_')[0]);
		} else {
			Debug.LogWarning("[" + this + "] Current player was already owned! Please check here and remove this functionality!");
		}
		playersAndCost = new Dictionary<string, int>();
		PlayerScript playerScript;
		// Prefabs without a PlayerScript get no cost entry, so GetCost returns -1 for them; names
		// with the same prefix overwrite earlier costs.
		foreach (GameObject go in availablePlayersList) {
			playerScript = go.GetComponent<PlayerScript>();
			if (playerScript == null) {
				continue;
			} else if (costOverride) {
				playersAndCost[go.name.Split('_')[0]] = costOverrideAmount;
			} else {
				playersAndCost[go.name.Split('_')[0]] = playerScript.cost;
			}
		}
	}

	private void BuildPlayers () {
		// Destroy is deferred until the end of the frame, so the old models still exist while the
		// new ones are spawned. The materials that SetMaterials made for them go too.
		foreach (Transform child in playersPlayers.transform) {
			foreach (MeshRenderer meshRenderer in child.gameObject.GetComponentsInChildren<MeshRenderer>()) {
				foreach (Material sharedMaterial in meshRenderer.sharedMaterials) Destroy(sharedMaterial);
			}
			Destroy(child.gameObject);
		}
		int index = 0;
		GameObject tPlayerInstance;
		foreach (GameObject tGo in availablePlayersList) {
			if(tGo == null) {
				Debug.LogWarning("[" + this + "] BuildPlayers Prefabs/Players/" + tGo.name + "_Prefab not loaded!");
			}
			PlayerScript tPlayerScript = tGo.GetComponent<PlayerScript>();
			// The prefab's PlayerScript is disabled while its copy is made and stripped, then
			// re-enabled on the prefab at the end of the loop.
			tPlayerScript.enabled = false;
			tPlayerInstance = GameObject.Instantiate(tGo, transform.position, transform.rotation);
			tPlayerInstance.name = tGo.name.Split('_')[0];
			tPlayerInstance.SetLayerRecursively(LayerMask.NameToLayer("PlayerSelect"));
			// Only components whose type name is in this list survive on the copy, leaving a
			// renderable model with audio and no gameplay logic.
			List<string> keepList = new List<string>(){"Transform", "MeshFilter", "MeshRenderer", "AudioSource"};
			Component[] tComponents = tPlayerInstance.GetComponentsInChildren(typeof(Component));
			foreach(Component tComponent in tComponents) {
				string tComponentName = tComponent.GetType().Name;
				if(!keepList.Contains(tComponentName)) {
					Destroy(tComponent);
				}
			}
			Transform t = tPlayerInstance.GetComponent<Transform>();
			t.SetParent(playersPlayers.transform);
			t.localScale = playerScale;
			t.localEulerAngles = playerOrientation;
			t.localPosition = new Vector3(playerSpacing * index, 0f, 0f);
			// Unowned models get greyscale materials; owned ones get tinted copies of their own
			// materials.
			if (!PlayerOwned(tPlayerInstance)) {
				SetMaterials(tPlayerInstance, true);
			} else {
				SetMaterials(tPlayerInstance, false);
			}
			tPlayerScript.enabled = true;
			index++;
		}
	}

	private void UpdatePlayerLocation () {
		// Slot i sits at local x playerSpacing * i, so moving the row to -playerSpacing * index
		// brings that slot to the centre.
		playersPlayers.transform.localPosition = new Vector3(-playerSpacing * playersIndex, 0f, 0f);
	}

	/// <summary>
	/// Sibling index matches the model's position in availablePlayersList, since BuildPlayers adds
	/// them in that order.
	/// </summary>
	private void SelectPlayer (GameObject go) {
		if (playerGameObject == go) return;
		playerGameObject = go;
		playerName = playerGameObject.name;
		playersIndex = go.transform.GetSiblingIndex();
		playerHeaderText.text = XLocalization.Get(playerName + "HeaderText");
		// When XLocalization returns the key unchanged, the text counts as missing and the default
		// entry is used instead.
		if (playerHeaderText.text == playerName + "HeaderText") {
			playerHeaderText.text = XLocalization.Get("PlayerDefaultHeaderText");
		}
		playerDescriptionText.text = XLocalization.Get(playerName + "DescriptionText");
		if (playerDescriptionText.text == playerName + "DescriptionText") {
			playerDescriptionText.text = XLocalization.Get("PlayerDefaultDescriptionText");
		}
		if (PlayerOwned(go)) {
			playerSelectPlayButton.SetActive(true);
			playerSelectBuyButton.SetActive(false);
			playerSelectCannotBuyButton.SetActive(false);
		} else if (PlayerCanAfford(go)) {
			playerSelectPlayButton.SetActive(false);
			playerSelectBuyButton.SetActive(true);
			playerSelectBuyButton.transform.Find("Text").GetComponent<Text>().text = XLocalization.Get("BuyButtonText") + " " + GetCost(go).ToString();
			playerSelectCannotBuyButton.SetActive(false);
		} else {
			playerSelectPlayButton.SetActive(false);
			playerSelectBuyButton.SetActive(false);
			playerSelectCannotBuyButton.SetActive(true);
			playerSelectCannotBuyButton.transform.Find("Text").GetComponent<Text>().text = GetCost(go).ToString();
		}
		// Shows owned over total, e.g. "3 / 8".
		amountText.text = ownedPlayersList.Count.ToString() + " / " + availablePlayersList.Count.ToString();
	}

	/// <summary>
	/// Model names are already cut to their prefix in BuildPlayers, so they match the keys in
	/// playersAndCost.
	/// </summary>
	private int GetCost (GameObject anObject) {
		if (playersAndCost.ContainsKey(anObject.name)) {
			return playersAndCost[anObject.name];
		} else {
			return -1;
		}
	}

	private bool PlayerUnlocked (GameObject go) {
		return unlockedPlayersList.IndexOf(go.name) > -1;
	}

	private bool PlayerOwned (GameObject go) {
		return ownedPlayersList.IndexOf(go.name) > -1;
	}

	/// <summary>
	/// A name with no cost entry yields -1, so it counts as affordable whenever credits are at
	/// least -1.
	/// </summary>
	private bool PlayerCanAfford (GameObject go) {
		return GetCost(go) <= User.details.credits;
	}

	/// <summary>
	/// Deducts the cost through the dictionary indexer, which throws if the name has no entry, then
	/// rebuilds all models so the bought one loses its greyscale look.
	/// </summary>
	public void BuyPlayer () {
		User.details.credits -= playersAndCost[playerGameObject.name];
		User.progress.playersOwned.Add(playerName);
		Achievements.UpdateAchievement(new string[] {"PackRat", "Collector", "Hoarder"});
		ODRAnalytics.BuyPlayer(playerName);
		ownedPlayersList.Add(playerName);
		BuildPlayers();
	}

	/// <summary>
	/// Runs every frame from Update, so credit changes appear at once.
	/// </summary>
	private void UpdateCredits(){
		creditsText.text = User.details.credits.ToString() + "©";
	}

	private void InitLerp () {
		startPos = playersPlayers.transform.localPosition;
		currentX = playersPlayers.transform.localPosition.x;
		// Snaps to the nearest slot: with spacing 10 and x -23, -2.3 rounds to -2 and gives -20;
		// the clamp keeps it between -(playersMax - 1) * spacing and 0, e.g. -30 to 0 for 4
		// players.
		roundedInt = Mathf.RoundToInt(currentX / playerSpacing);
		endPos = new Vector3(Mathf.Clamp(roundedInt * playerSpacing, -(playersMax - 1) * playerSpacing, 0f), 0f, 0f);
		startTime = Time.time;
		journeyLength = Vector3.Distance(startPos, endPos);
		lerpToGrid = true;
	}

	private void UpdateLerp () {
		// A zero distance means the row is already on its slot; returning early also avoids
		// dividing by zero.
		if (journeyLength == 0) return;
		distCovered = (Time.time - startTime) * speed;
		fracJourney = distCovered / journeyLength;
		// Each frame lerps from the current position with a fraction that grows with time, so the
		// move slows as it nears endPos and lands on it once the fraction reaches 1.
		newPosVector = Vector3.Lerp(
			playersPlayers.transform.localPosition, 
			endPos,
			fracJourney
		);
		playersPlayers.transform.localPosition = newPosVector;
	}

	/// <summary>
	/// Every material slot gets a new material, so each instance owns its materials and
	/// BuildPlayers can destroy them on a rebuild.
	/// </summary>
	private void SetMaterials (GameObject go, bool aGreyScale) {
		meshRenderers = go.GetComponentsInChildren<MeshRenderer>();
		sourceMaterials = new Dictionary < MeshRenderer, Material[] > ();
		Material material;
		Shader newShader = Shader.Find("Operation Desert Road/Players/Player Grayscale");
		foreach(MeshRenderer meshRenderer in meshRenderers) {
			Material[] sharedMaterials = meshRenderer.sharedMaterials;
			sourceMaterials[meshRenderer] = sharedMaterials;
			newMaterials = new Material[sharedMaterials.Length];
			int index = -1;
			foreach(Material sharedMaterial in sourceMaterials[meshRenderer]) {
				index++;
				if (aGreyScale) {
					material = new Material(newShader);
					// Greyscale materials use the named shader and keep only the main texture of
					// the source material.
					material.name = sharedMaterial.name.Split('_') [0] + "Grayscale_Material";
					material.mainTexture = sharedMaterial.mainTexture;
					material.SetColor("_EmissionColor", new Color(0.7f, 0.7f, 0.7f));
				} else {
					material = Material.Instantiate(sharedMaterial);
					material.SetColor("_Color", Color.white);
					material.SetColor("_EmissionColor", new Color(0.7f, 0.7f, 0.7f));
				}
				newMaterials[index] = material;
			}
			// The whole array must be assigned back; changing elements of the sharedMaterials copy
			// would not affect the renderer.
			meshRenderer.sharedMaterials = newMaterials;
		}
	}

	/// <summary>
	/// Keeps the part before the first underscore; a name without one is kept whole.
	/// </summary>
	private List<string> ConvertToStringList (List<GameObject> anObjectList) {
		List<string> tStringlist = new List<string>();
		foreach (GameObject go in anObjectList) {
			tStringlist.Add(go.name.Split('_')[0]);
		}
		return tStringlist;
	}
}
