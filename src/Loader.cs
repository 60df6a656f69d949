using UnityEngine;

/// <summary>
/// Loads assets from Resources: prefabs from Prefabs/ and materials from Materials/.
/// </summary>
public static class Loader
{
	/// <summary>
	/// Instantiates Resources/Prefabs/aPath into the scene under the prefab's own name, so it can be
	/// found by that name later. A missing prefab gives null.
	/// </summary>
	public static GameObject LoadGameObject(string aPath)
	{
		GameObject prefab = Resources.Load<GameObject>("Prefabs/" + aPath);
		if (prefab == null)
		{
			Debug.LogWarning("[Loader] LoadGameObject(). No such prefab. Path was: Prefabs/" + aPath);
			return null;
		}

		GameObject newGameObject = Object.Instantiate(prefab);
		newGameObject.name = prefab.name;
		return newGameObject;
	}

	/// <summary>
	/// Loads Resources/Materials/aPath; with aCopy a new material is returned, so changing it leaves
	/// the shared asset untouched.
	/// </summary>
	public static Material LoadMaterial(string aPath, bool aCopy)
	{
		Material material = Resources.Load<Material>("Materials/" + aPath);
		if (aCopy)
		{
			material = new Material(material);
		}
		return material;
	}
}
