using UnityEngine;

/// <summary>
/// Serializable container for all audio settings.
/// </summary>
[System.Serializable]
public class AudioGameData
{
	[SerializeField] private bool Mute;

	public bool mute
	{
		get
		{
			return Mute;
		}
		set
		{
			Mute = value;
			Audio.MuteAll(Mute);
		}
	}

	/// <summary>
	/// The mixer's MusicVolume value; 0 leaves the music group at its own level.
	/// </summary>
	[SerializeField] private float MusicVolume;

	public float musicVolume
	{
		get
		{
			return MusicVolume;
		}
		set
		{
			MusicVolume = value;
			Audio.MusicVolume(MusicVolume);
		}
	}
}
