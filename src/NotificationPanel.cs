/*
 * Shows one notification, the direct child named by type, for 3.5 seconds and then hides the
 * panel; the AchievementUnlocked type fills its header and description from localized keys built
 * from value.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationPanel : MonoBehaviour
{
	public string type;
	public string value;
	public Transform notification;

	private float timer;

	/// <summary>
	/// type and value must be set before the panel is enabled. An unknown type logs a warning and
	/// returns before the timer is reset.
	/// </summary>
	private void OnEnable ()
	{
		Debug.Log ("[NotificationPanel] Type: " + type + ", value: " + value);
		notification = transform.Find (type);
		if (notification == null) {
			Debug.LogWarning ("[NotificationPanel] Type not found! Is there a gameObject in the hierarchy called: " + type + "?");
			return;
		}
		switch (type) {
		case "AchievementUnlocked":
			notification.Find ("Header").GetComponent<Text> ().text = XLocalization.Get ("AchievementUnlockedText").ToUpper () + ": " + XLocalization.Get ("Achievement" + value + "HeaderText").ToUpper ();
			notification.Find ("Description").GetComponent<Text> ().text = XLocalization.Get ("Achievement" + value + "DescriptionText");
			Audio.PlaySFX ("PickUps/PickUpOneUp");
			break;
		}
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}
		InterfaceScript.instance.PlayXTweens(notification.gameObject);
		Audio.PlaySFX ("Interface/InventoryAppear");
		timer = 3.5f;
	}

	void Update ()
	{
		// Once the countdown drops below zero, the disappear sound plays and the panel deactivates
		// itself.
		if (timer < 0) {
			timer = 0;
			Audio.PlaySFX ("Interface/InventoryDisappear");
			gameObject.SetActive (false);
		}
		timer -= Time.deltaTime;
	}
}
