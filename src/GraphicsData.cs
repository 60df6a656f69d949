using UnityEngine;

/// <summary>
/// Serializable container for all graphics settings.
/// </summary>
[System.Serializable]
public class GraphicsData
{
	/// <summary>
	/// The value is the engine's quality level index.
	/// </summary>
	public enum Qualities
	{
		Low = 0,
		High = 1
	}

	[SerializeField] private Qualities Quality = Qualities.High;

	public Qualities quality
	{
		get
		{
			return Quality;
		}
		set
		{
			Quality = value;
			QualitySettings.SetQualityLevel((int)Quality);
		}
	}
}
