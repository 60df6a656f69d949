using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localized texts from Resources/Data/Localization/English.txt, one "Key=Value" a line, read on
/// first use. A key that is not there comes back as the key itself.
/// </summary>
public static class XLocalization
{
	private static string filePath = "Data/Localization/English";
	private static Dictionary<string, string> texts;

	public static string Get(string aKey)
	{
		if (texts == null)
		{
			Load();
		}

		string text;
		if (!texts.TryGetValue(aKey, out text))
		{
			Debug.Log("[XLocalization] Get(). No such key. Key was: " + aKey);
			return aKey;
		}
		return text;
	}

	/// <summary>
	/// The lookup made for an XLocalize component: the same texts as Get(aKey).
	/// </summary>
	public static string Get(GameObject aGameObject, string aKey)
	{
		return Get(aKey);
	}

	/// <summary>
	/// Splits each line at its first "=", so a value may hold "=" itself; lines without one are
	/// skipped.
	/// </summary>
	static void Load()
	{
		texts = new Dictionary<string, string>();

		TextAsset file = Resources.Load<TextAsset>(filePath);
		foreach (string line in file.text.Split('\n'))
		{
			int index = line.IndexOf('=');
			if (index < 0)
			{
				continue;
			}
			texts[line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r');
		}

		Debug.Log("[XLocalization] Load(). Texts loaded: " + texts.Count);
	}
}
