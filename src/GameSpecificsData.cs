using UnityEngine;

/// <summary>
/// Serializable container for the settings of this game in particular.
/// </summary>
[System.Serializable]
public class GameSpecificsData
{
	[SerializeField] private bool Tutorials = true;

	public bool tutorials
	{
		get
		{
			return Tutorials;
		}
		set
		{
			Tutorials = value;
		}
	}

	[SerializeField] private bool Medals = true;

	public bool medals
	{
		get
		{
			return Medals;
		}
		set
		{
			Medals = value;
		}
	}
}
