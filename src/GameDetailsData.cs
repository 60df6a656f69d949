using UnityEngine;

/// <summary>
/// Details of this build; the version is written into saved files and a mismatch discards them.
/// </summary>
[System.Serializable]
public class GameDetailsData
{
	public string version = "1.0";

	/// <summary>
	/// Plays the get-ready intro of the game panel and the reveal of the achievements panel.
	/// </summary>
	public bool showGetReady = true;
}
