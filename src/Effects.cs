using UnityEngine;

/// <summary>
/// Spawns effect prefabs (particle systems) into the scene.
/// </summary>
public static class Effects
{
	/// <summary>
	/// Instantiates Resources/Prefabs/aPath at aPosition.
	/// </summary>
	public static GameObject Create(string aPath, Vector3 aPosition)
	{
		GameObject effect = Loader.LoadGameObject(aPath);
		effect.transform.position = aPosition;
		return effect;
	}
}
