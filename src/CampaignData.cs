using UnityEngine;

/// <summary>
/// How a campaign builds its missions: the ambient preset and which blocks Block.AddBlocks picks.
/// </summary>
[System.Serializable]
public class CampaignData
{
	[ReadOnly]
	[Header("Current Campaign")]
	public string name = "Default";

	[Header("Ambient")]
	public string defaultAmbient = "DefaultAmbient";
	public bool randomAmbient = false;

	[Header("Blocks")]
	public bool randomSetting = false;
	public Mission.Settings defaultSetting;
	public bool useSettings = false;
	public bool allowDuplicateBlocks = true;
}
