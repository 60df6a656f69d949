using UnityEngine;

public static class TransformExtensions
{
	// Parents aTransform under aParent and resets its local position, rotation and scale
	public static void ResetToParent(this Transform aTransform, GameObject aParent)
	{
		aTransform.parent = aParent.transform;
		aTransform.localPosition = Vector3.zero;
		aTransform.localRotation = Quaternion.identity;
		aTransform.localScale = Vector3.one;
	}
}

public static class Vector3Extensions
{
	// Returns a copy with y replaced
	public static Vector3 SetY(this Vector3 aVector, float aY)
	{
		return new Vector3(aVector.x, aY, aVector.z);
	}

	// Returns a copy with z replaced
	public static Vector3 SetZ(this Vector3 aVector, float aZ)
	{
		return new Vector3(aVector.x, aVector.y, aZ);
	}

	// Converts Vector3 to float array (x, y, z), which matches ToVector3
	public static float[] ToArray(this Vector3 aVector)
	{
		return new float[] { aVector.x, aVector.y, aVector.z };
	}
}

public static class GameObjectExtensions
{
	/// <summary>
	/// Climbs the parents while they are on aLayer and returns the topmost; the object itself when
	/// its parent is on another layer.
	/// </summary>
	public static GameObject FindTopParentInCurrentLayer(this GameObject aGameObject, int aLayer)
	{
		Transform current = aGameObject.transform;
		while (current.parent != null && current.parent.gameObject.layer == aLayer)
		{
			current = current.parent;
		}
		return current.gameObject;
	}

	// Sets the layer of the object and of all its descendants
	public static void SetLayerRecursively(this GameObject aGameObject, int aLayer)
	{
		aGameObject.layer = aLayer;
		foreach (Transform child in aGameObject.transform)
		{
			child.gameObject.SetLayerRecursively(aLayer);
		}
	}

	// Plays every ParticleSystem on the object and its descendants
	public static void PlayInChildren(this GameObject aGameObject)
	{
		foreach (ParticleSystem particleSystem in aGameObject.GetComponentsInChildren<ParticleSystem>())
		{
			particleSystem.Play();
		}
	}
}
