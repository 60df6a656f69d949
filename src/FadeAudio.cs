using UnityEngine;

/// <summary>
/// Fades one source linearly in unscaled time, so pausing with timeScale does not stop it, then
/// removes itself.
/// </summary>
public class FadeAudio : MonoBehaviour {
    public AudioSource audioSource;

    public Audio.FadeTypes fadeType;
    public float duration;
    private float sourceDuration;

    public float sourceVolume;
    public float targetVolume;
    public float deltaVolume;
    public float currentVolume;

    public void Initialize(AudioSource anAudioSource, Audio.FadeTypes aFadeType, float aDuration, float aTargetVolume) {
        audioSource = anAudioSource;
        fadeType = aFadeType;

        duration = 0.0f;
        sourceDuration = aDuration;

        // Fade In fades up to the current volume after setting it to zero; the target argument is
        // used only for To.
        targetVolume = sourceVolume = audioSource.volume;

        if (fadeType == Audio.FadeTypes.Out) {
            targetVolume = 0.0f;
            deltaVolume = targetVolume - sourceVolume;
        }
        if (fadeType == Audio.FadeTypes.In) {
            audioSource.volume = sourceVolume = 0.0f;
            deltaVolume = targetVolume - sourceVolume;
        }
        if (fadeType == Audio.FadeTypes.To) {
            targetVolume = aTargetVolume;
            deltaVolume = targetVolume - sourceVolume;
        }
    }

    void Update () {
        if (audioSource == null) {
            Destroy(this);
            return;
        }

        // Capped at the full duration, where the volume is set to the target itself (the sum below
        // can miss it by a rounding step), so the equality check below holds.
        duration = Mathf.Min(sourceDuration, (duration + Time.unscaledDeltaTime));

        // Example: from 1 to 0 over 0.5 s, after 0.25 s the volume is 0.5. A duration of 0 sets the
        // target at once.
        currentVolume = duration == sourceDuration ? targetVolume : sourceVolume + ((duration / sourceDuration) * deltaVolume);

        audioSource.volume = currentVolume;

        if (currentVolume == targetVolume) {
            // A finished fade out also removes the faded source.
            if (fadeType == Audio.FadeTypes.Out) {
                Destroy(audioSource);
                Destroy(this);
            }
            else {
                Destroy(this);
            }
        }

    }
}
