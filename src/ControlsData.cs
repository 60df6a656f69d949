using UnityEngine;

/// <summary>
/// Serializable container for all control settings.
/// </summary>
[System.Serializable]
public class ControlsData
{
}
