// The host that plays Unity's part: the typed commands as methods, so the program and the tests drive the scene alike.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// new Host(platform) builds the scene (Scene.Build) on the current engine and runs a few frames, so
/// the menu shows. Tests call EngineLoop.Reset() first.
/// </summary>
public class Host
{
	public Host() : this("PC")
	{
	}

	public Host(string aPlatform)
	{
		Scene.Build(aPlatform);
		EngineLoop.Run(0.1f);
	}

	/// <summary>
	/// Runs the onClick of the active button named aName, then one frame.
	/// </summary>
	public void Click(string aName)
	{
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (button.name == aName)
			{
				button.onClick.Invoke();
				EngineLoop.Step();
				return;
			}
		}
		throw new InvalidOperationException("No active button named " + aName);
	}

	/// <summary>
	/// Presses the key (a KeyCode name): down in the next frame, up in the one after.
	/// </summary>
	public void Key(string aName)
	{
		Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), aName, true));
		EngineLoop.Step();
		EngineLoop.Step();
	}

	/// <summary>
	/// The current player's collider enters the trigger on the active object aName, then one frame.
	/// </summary>
	public void Touch(string aName)
	{
		GameObject target = GameObject.Find(aName);
		if (target == null)
		{
			throw new InvalidOperationException("No active object named " + aName);
		}
		if (Players.currentPlayer == null)
		{
			throw new InvalidOperationException("There is no player");
		}
		target.SendMessage("OnTriggerEnter", Players.currentPlayer.GetComponent<BoxCollider>(), SendMessageOptions.DontRequireReceiver);
		EngineLoop.Step();
	}

	public void Wait(float aSeconds)
	{
		EngineLoop.Run(aSeconds);
	}

	/// <summary>
	/// Each active panel, then its active texts, images with a sprite and buttons (with their label),
	/// named by their parent when that is not the panel, e.g. "Hearts/Heart1".
	/// </summary>
	public string Screen()
	{
		if (!InterfaceScript.instance.GetComponent<Canvas>().enabled)
		{
			return "Interface hidden\n";
		}
		StringBuilder text = new StringBuilder();
		foreach (Transform panel in InterfaceScript.instance.transform)
		{
			if (panel.gameObject.activeInHierarchy)
			{
				text.AppendLine(panel.name);
				Describe(panel, panel, text);
			}
		}
		return text.ToString();
	}

	/// <summary>
	/// Ends the run: OnApplicationQuit on every behaviour (the profile is saved).
	/// </summary>
	public void Quit()
	{
		EngineLoop.Quit();
	}

	static void Describe(Transform aPanel, Transform aParent, StringBuilder aText)
	{
		foreach (Transform child in aParent)
		{
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			string name = aParent == aPanel ? child.name : aParent.name + "/" + child.name;
			if (child.GetComponent<Button>() != null)
			{
				Transform label = child.Find("Text");
				bool labelled = label != null && label.gameObject.activeSelf && label.GetComponent<Text>().text != "";
				aText.AppendLine("  button " + name + (labelled ? ": " + label.GetComponent<Text>().text : ""));
				continue;
			}
			Text childText = child.GetComponent<Text>();
			if (childText != null && childText.enabled)
			{
				aText.AppendLine("  text " + name + ": " + childText.text.Replace("\n", " "));
			}
			Image image = child.GetComponent<Image>();
			if (image != null && image.enabled && image.sprite != null)
			{
				aText.AppendLine("  image " + name + ": " + image.sprite.name);
			}
			Describe(aPanel, child, aText);
		}
	}
}
