using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the interface canvas; every panel is a direct child, found by its name. Handles the
/// navigation buttons that no panel script handles.
/// </summary>
public class InterfaceScript : MonoBehaviour
{
	public static InterfaceScript instance { get; private set; }

	public string currentPanel;
	public string previousPanel;
	public FadePanel fade;

	// Lifecycle
	void Awake()
	{
		instance = this;
		fade = transform.Find("FadePanel").GetComponent<FadePanel>();
	}

	void Start()
	{
		// Panels without a script of their own (MenuPanel, PausePanel ...) are wired here once;
		// panels that wire themselves again on enable remove these listeners first.
		SetUpButtonsInHierarchy(gameObject);

		if (Sitelock.IsLocked())
		{
			SetPanelActive(Sitelock.data.lockScreenPanel, true);
			if (Sitelock.data.redirect)
			{
				Application.OpenURL(Sitelock.data.redirectURL);
			}
		}
		else
		{
			SetPanelActive("MenuPanel", true);
		}
	}

	// Custom
	/// <summary>
	/// Activating makes the panel current and the one before it previous, before its OnEnable runs
	/// (GamePanel reads previousPanel there). Deactivating only hides it.
	/// </summary>
	public void SetPanelActive(string aPanelName, bool aState)
	{
		Debug.Log("[InterfaceScript] SetPanelActive(). " + aPanelName + ": " + aState);
		if (aState)
		{
			previousPanel = currentPanel;
			currentPanel = aPanelName;
		}
		transform.Find(aPanelName).gameObject.SetActive(aState);
	}

	/// <summary>
	/// A click sends OnButton(button) upwards: first the panel's script, then this script on the
	/// canvas. Listeners are removed first, so wiring again does not double them.
	/// </summary>
	public void SetUpButtonsInHierarchy(GameObject aGameObject)
	{
		foreach (Button button in aGameObject.GetComponentsInChildren<Button>(true))
		{
			GameObject buttonGameObject = button.gameObject;
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => buttonGameObject.SendMessageUpwards("OnButton", buttonGameObject));
		}
	}

	public void OnButton(GameObject aButton)
	{
		OnButton(aButton.name);
	}

	public void OnButton(string aButtonName)
	{
		Debug.Log("[InterfaceScript] OnButton received: " + aButtonName);

		switch (aButtonName)
		{
			case "PlayButton":
				SetPanelActive("MenuPanel", false);
				SetPanelActive("MissionSelectPanel", true);
				break;

			// Mission select also opens from the results and the game over panel, which are no place
			// to go back to.
			case "MissionSelectBackButton":
				SetPanelActive("MissionSelectPanel", false);
				SetPanelActive("MenuPanel", true);
				break;

			case "MissionSelectPlayButton":
				// The loading panel closes the mission select panel itself, once its fade covers
				// the screen.
				SetPanelActive("LoadingPanel", true);
				break;

			case "AchievementsButton":
				SetPanelActive("MenuPanel", false);
				SetPanelActive("AchievementsPanel", true);
				break;

			case "PlayerSelectButton":
				SetPanelActive("MenuPanel", false);
				SetPanelActive("PlayerSelectPanel", true);
				break;

			case "SettingsButton":
				SetPanelActive("MenuPanel", false);
				SetPanelActive("SettingsPanel", true);
				break;

			case "GamePauseButton":
				Time.timeScale = 0;
				Audio.PauseAll(true);
				// GamePanel is hidden, so resuming enables it again with PausePanel as previous
				// and it skips its Init.
				SetPanelActive("GamePanel", false);
				SetPanelActive("PausePanel", true);
				break;

			case "PauseResumeButton":
				Time.timeScale = 1;
				Audio.PauseAll(false);
				SetPanelActive("PausePanel", false);
				SetPanelActive("GamePanel", true);
				break;

			case "PauseRetryButton":
				Time.timeScale = 1;
				Audio.PauseAll(false);
				MissionScript.instance.Retry();
				SetPanelActive("PausePanel", false);
				SetPanelActive("LoadingPanel", true);
				break;

			case "PauseQuitButton":
				Time.timeScale = 1;
				Audio.PauseAll(false);
				MissionScript.instance.Quit();
				SetPanelActive("PausePanel", false);
				SetPanelActive("GameOverPanel", true);
				break;

			case "ResultsNextButton":
				SetPanelActive("ResultsPanel", false);
				SetPanelActive("MissionSelectPanel", true);
				break;

			case "GameOverPlayButton":
				SetPanelActive("GameOverPanel", false);
				SetPanelActive("LoadingPanel", true);
				break;

			case "GameOverMissionSelectButton":
				SetPanelActive("GameOverPanel", false);
				SetPanelActive("MissionSelectPanel", true);
				break;

			case "GameOverQuitButton":
				SetPanelActive("GameOverPanel", false);
				SetPanelActive("MenuPanel", true);
				break;

			case "NewPlayerGetButton":
				transform.Find("NewPlayerPanel").GetComponent<NewPlayerPanel>().GetPlayer();
				break;

			case "NewPlayerPlayButton":
				NewPlayerPanel newPlayerPanel = transform.Find("NewPlayerPanel").GetComponent<NewPlayerPanel>();
				// Player names are stored with their prefab suffix. With every player owned no new
				// player was chosen (bonus credits instead), so the current player stays.
				if (newPlayerPanel.chosenPlayerGameObject != null)
				{
					User.details.player = newPlayerPanel.newPlayerName + "_Prefab";
				}
				SetPanelActive("NewPlayerPanel", false);
				SetPanelActive("LoadingPanel", true);
				break;

			case "PlayerSelectBuyButton":
				transform.Find("PlayerSelectPanel").GetComponent<PlayerSelectPanel>().BuyPlayer();
				break;

			case "PlayerSelectPlayButton":
				User.details.player = transform.Find("PlayerSelectPanel").GetComponent<PlayerSelectPanel>().playerName + "_Prefab";
				SetPanelActive("PlayerSelectPanel", false);
				SetPanelActive("MenuPanel", true);
				break;

			case "AdvertisementCloseButton":
			case "AdvertisementSkipButton":
				// The panel under the advert (still shown) becomes current again; it is already
				// active, so its OnEnable does not run again.
				SetPanelActive("AdvertisementPanel", false);
				SetPanelActive(previousPanel, true);
				break;

			case "AdvertisementButton":
				Application.OpenURL(Branding.advertisementURL);
				break;

			case "BrandingButton":
				Application.OpenURL(Branding.defaultURL);
				break;

			// Any other back or cancel button closes the current panel and opens the previous one.
			default:
				if (aButtonName.EndsWith("BackButton") || aButtonName.EndsWith("CancelButton"))
				{
					SetPanelActive(currentPanel, false);
					SetPanelActive(previousPanel, true);
				}
				break;
		}
	}

	/// <summary>
	/// Shows the object and restarts every tween on it and its active children.
	/// </summary>
	public void PlayXTweens(GameObject aGameObject)
	{
		aGameObject.SetActive(true);
		foreach (XTweener tween in aGameObject.GetComponentsInChildren<XTweener>())
		{
			tween.Play();
		}
	}

	public void UIElementsSetActive(GameObject aGameObject, bool aState)
	{
		aGameObject.SetActive(aState);
		foreach (Transform child in aGameObject.transform)
		{
			child.gameObject.SetActive(aState);
		}
	}

	/// <summary>
	/// The notification is an overlay, not a panel: it is shown without becoming current. It is
	/// hidden first so its OnEnable runs again even while an earlier notice is up.
	/// </summary>
	public void DisplayNotification(string aType, string aValue)
	{
		NotificationPanel notificationPanel = transform.Find("NotificationPanel").GetComponent<NotificationPanel>();
		notificationPanel.type = aType;
		notificationPanel.value = aValue;
		notificationPanel.gameObject.SetActive(false);
		notificationPanel.gameObject.SetActive(true);
	}

	public Sprite GetSprite(string aName)
	{
		return Resources.Load<Sprite>("Sprites/Interface/" + aName);
	}
}
