using UnityEngine;

/// <summary>
/// Serializable container for all graphics settings.
/// </summary>
[System.Serializable]
public class GraphicsData
{
	public enum Qualities
	{
		Low,
		High
	}

	[SerializeField] private Qualities Quality = Qualities.High;

	/// <summary>
	/// Low sets the engine's lowest quality level, High its highest.
	/// </summary>
	public Qualities quality
	{
		get
		{
			return Quality;
		}
		set
		{
			Quality = value;
			QualitySettings.SetQualityLevel(Quality == Qualities.Low ? 0 : QualitySettings.names.Length - 1);
		}
	}
}
