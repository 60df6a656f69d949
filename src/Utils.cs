using UnityEngine;
using System.Reflection;

/// <summary>
/// Small helpers shared by the managers and panels.
/// </summary>
public static class Utils
{
	/// <summary>
	/// Assigns every public read/write property of each field object of anObject to itself, so
	/// their setters apply the stored values; e.g. Settings' audio.mute runs Audio.MuteAll.
	/// </summary>
	public static void UpdateAllProperties(object anObject)
	{
		foreach (FieldInfo field in anObject.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object fieldObject = field.GetValue(anObject);
			if (fieldObject == null)
			{
				continue;
			}

			foreach (PropertyInfo property in fieldObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
				{
					continue;
				}

				property.SetValue(fieldObject, property.GetValue(fieldObject));
			}
		}
	}

	/// <summary>
	/// Milliseconds as minutes and two-digit seconds, e.g. 95500 gives "1:35".
	/// </summary>
	public static string ConvertTimeToStringMSS(int aMilliseconds)
	{
		int minutes = aMilliseconds / 60000;
		int seconds = (aMilliseconds / 1000) % 60;
		return minutes + ":" + seconds.ToString("00");
	}

	/// <summary>
	/// Finds a descendant by name, inactive ones too, depth first; null when there is none.
	/// </summary>
	public static GameObject FindChild(GameObject aParent, string aName)
	{
		foreach (Transform child in aParent.transform)
		{
			if (child.name == aName)
			{
				return child.gameObject;
			}

			GameObject found = FindChild(child.gameObject, aName);
			if (found != null)
			{
				return found;
			}
		}

		return null;
	}
}
