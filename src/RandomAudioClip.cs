/*
* RandomAudioClip.cs
*
* This public class works in conjunction with the Audio.cs script. It's used instead of
* Audio.PlaySFX if the clip choice is between many.
*/

using UnityEngine;

/// <summary>
/// Picks one random clip on Start and routes it through the mixer's SFX group.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[ExecuteInEditMode]
public class RandomAudioClip : MonoBehaviour {
    public AudioSource audioSource;
    public UnityEngine.Audio.AudioMixer defaultMixer;
    public UnityEngine.Audio.AudioMixerGroup defaultMixerGroup;
    public AudioClip[] audioClips;

    private void Awake() {
        audioSource = gameObject.GetComponent<AudioSource>();
        defaultMixer = Resources.Load("Audio/Mixer/MasterMixer") as UnityEngine.Audio.AudioMixer;
        // Throws if the mixer has no group matching "SFX".
        defaultMixerGroup = defaultMixer.FindMatchingGroups("SFX")[0];
        audioSource.outputAudioMixerGroup = defaultMixerGroup;
    }

    private void Start() {
        if (audioClips == null || audioClips.Length == 0) {
            return;
        }

        // Random.Range with ints excludes the upper bound, so every index is valid.
        audioSource.clip = audioClips[Random.Range(0,audioClips.Length)];

        // Destroy is for play mode only; in the editor the clip is only chosen.
        if (audioSource.playOnAwake && Application.isPlaying) {
            // The source lives a little longer than the component so playback is not cut while
            // this component is removed.
            Destroy(audioSource,audioSource.clip.length+0.01f);
            Destroy(this,audioSource.clip.length);
            audioSource.Play();
        }
    }

    /// <summary>
    /// Removes the source along with this component in play mode, even when nothing was played.
    /// </summary>
    void OnDestroy() {
        if (Application.isPlaying) Destroy(audioSource);
    }
}
