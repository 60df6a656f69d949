/*
 * Plays, pauses, fades and stops sounds through one persistent _Audio object and a master
 * AudioMixer loaded from Resources. Initialize must run first. It finds or creates that object and
 * caches the SFX and Music mixer groups. The other methods use these groups to route new
 * AudioSource components and to tell existing ones apart. Each play call adds a new AudioSource to
 * _Audio, and the stop and find methods search only those components, while pausing searches every
 * AudioSource in the scene. Muting drives the mixer's exposed volume parameters and keeps the
 * previous level so unmuting can restore it.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

public static class Audio {
    public enum FadeTypes {
        In,
        Out,
        To,
    }

    public static GameObject audio = null; // gameObject name is _Audio, but AudioSources are added on top.
    public static AudioListener listener;

    private static AudioMixer defaultMixer;
    private static AudioMixerGroup sfxGroup;
    private static AudioMixerGroup musicGroup;

    public static bool allMuted = false;
    private static bool sfxMuted = false;
    private static bool musicMuted = false;

    /// <summary>
    /// Levels saved when muting, or set while muted, which unmuting writes back to the mixer.
    /// </summary>
    private static float storedSFXVolume = 0.0f;
    private static float storedMusicVolume = 0.0f;

    public static bool debugNoAudio = false; //If set to true stops all audio

    public static void Initialize () {
        audio = GameObject.Find("_Audio");
        if (audio == null) {
            audio = new GameObject("_Audio");
            // An AudioListener is added only to a newly created _Audio; an existing object that
            // lacks one leaves listener null.
            listener = audio.AddComponent<AudioListener>();
        }
        else {
            listener = audio.GetComponent<AudioListener>();
        }

        defaultMixer = Resources.Load("Audio/Mixer/MasterMixer") as AudioMixer;
        // Takes the first group whose path matches; the mixer asset needs SFX and Music groups, or
        // indexing [0] throws.
        sfxGroup = defaultMixer.FindMatchingGroups("SFX")[0];
        musicGroup = defaultMixer.FindMatchingGroups("Music")[0];
        

        // Keeps _Audio, and so every source on it, alive across scene loads.
        GameObject.DontDestroyOnLoad (audio);
        Debug.Log("[Audio] Available...");
    }

    public static void MusicVolume(float aVolume) {
        if (defaultMixer == null) {
            return;
        }

        // While muted, the new level is only stored, so it takes effect on unmute instead of
        // ending the mute.
        if (musicMuted) {
            storedMusicVolume = aVolume;
            return;
        }

        // Writes the exposed mixer parameter directly, on the same scale as the -80 used for
        // muting.
        defaultMixer.SetFloat("MusicVolume", aVolume);
    }

    public static void SFXVolume(float aVolume) {
        if (defaultMixer == null) {
            return;
        }

        if (sfxMuted) {
            storedSFXVolume = aVolume;
            return;
        }
        
        defaultMixer.SetFloat("SFXVolume", aVolume);
        
    }
    public static void MuteAll(bool aState) {
        allMuted = aState;

        MuteSFX(aState);
        MuteMusic(aState);
    }
    public static void PauseAll(bool aState) {
        PauseSFX(aState);
        PauseMusic(aState);
    }

    public static void StopAll() {
        StopAllSFX ();
        StopAllMusic ();
    }
    public static void MuteSFX(bool aState) {
        Debug.Log("[Audio] MuteSFX(). Mute was: " + aState);

        if (defaultMixer == null)
            return;

        // Returning on an unchanged state keeps a second mute from saving -80 as the level to
        // restore.
        if (sfxMuted == aState)
            return;
            
        if (aState) {
            defaultMixer.GetFloat ("SFXVolume", out storedSFXVolume);
            // -80 is the lowest attenuation a mixer group takes, which silences the group.
            defaultMixer.SetFloat ("SFXVolume", -80.0f);
        } else {
            defaultMixer.SetFloat("SFXVolume", storedSFXVolume);
        }

        sfxMuted = aState;
    }
    public static void MuteMusic(bool aState) {
        Debug.Log("[Audio] MuteMusic(). Mute was: " + aState);

        if (defaultMixer == null)
            return;

        if (musicMuted == aState) {
            return;
        }

        if (aState) {
            defaultMixer.GetFloat("MusicVolume", out storedMusicVolume);
            defaultMixer.SetFloat("MusicVolume", -80.0f);
        } else {
            defaultMixer.SetFloat("MusicVolume", storedMusicVolume);
        }

        musicMuted = aState;
    }
    public static void PauseSFX(bool aState) {
        // Searches every active AudioSource, not only those on _Audio, and matches by mixer group,
        // so sources routed elsewhere are left alone.
        AudioSource[] audioSources = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
        foreach (AudioSource audioSource in audioSources) {
            if (audioSource.outputAudioMixerGroup == sfxGroup) {
                if (aState) {
                    audioSource.Pause();
                }
                else {
                    audioSource.UnPause();
                }
            }
        }
    }

    public static void PauseMusic(bool aState) {
        AudioSource[] audioSources = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
        foreach (AudioSource audioSource in audioSources) {
            if (audioSource.outputAudioMixerGroup == musicGroup) {
                if (aState) {
                    audioSource.Pause();
                }
                else {
                    audioSource.UnPause();
                }
            }
        }
    }

    /// <summary>
    /// Appends _SFX and compares exact clip names, so pass the name without the suffix; every
    /// matching source on _Audio is removed.
    /// </summary>
    public static void StopSFX(string aSFXName) {
        AudioSource[] sfx = audio.GetComponents<AudioSource>();
        string theSfx = aSFXName + "_SFX";
        foreach (var theAudioSource in sfx) {
            if (theAudioSource.clip.name == theSfx) {
                GameObject.Destroy(theAudioSource);
            }
        }
    }

    /// <summary>
    /// Same as StopSFX, with the _MSC suffix used by PlayMusic.
    /// </summary>
    public static void StopMusic(string aMusicName) {
        AudioSource[] sfx = audio.GetComponents<AudioSource>();
        string theMusic = aMusicName + "_MSC";
        foreach (var theAudioSource in sfx) {
            if (theAudioSource.clip.name == theMusic) {
                GameObject.Destroy(theAudioSource);
            }
        }
    }

    /// <summary>
    /// Removing the component stops it; sources on other objects are not affected.
    /// </summary>
    public static void StopAllSFX()
    {
        AudioSource[] sfx = audio.GetComponents<AudioSource>();
        foreach (var theAudioSource in sfx) {
            if (theAudioSource.outputAudioMixerGroup == sfxGroup) {
                GameObject.Destroy(theAudioSource);
            }
        }
    }

    public static void StopAllMusic() {
        AudioSource[] sfx = audio.GetComponents<AudioSource>();
        foreach (var theAudioSource in sfx) {
            if (theAudioSource.outputAudioMixerGroup == musicGroup) {
                GameObject.Destroy(theAudioSource);
            }
        }
    }

    public static AudioSource PlaySFX(AudioClip anAudioClip) {
        return PlaySFX(anAudioClip, 1.0f, 0);
    }

    /// <summary>
    /// aLoop sets the lifetime. 0 plays once and removes the source after the clip length. A
    /// positive count loops and removes it after length times count. A negative value loops with no
    /// removal, so the source runs until stopped. Example: a 2 s clip with aLoop 3 lives 6 s.
    /// </summary>
    public static AudioSource PlaySFX(AudioClip anAudioClip, float aVolume, int aLoop) {
        if (debugNoAudio) {
            return null;
        }

        AudioSource newAudioSource = audio.AddComponent<AudioSource>();
        newAudioSource.outputAudioMixerGroup = sfxGroup;

        newAudioSource.clip = anAudioClip;
        newAudioSource.volume = aVolume;
        if (aLoop != 0) {
            newAudioSource.loop = true;
        }
        if (aLoop >= 0) {
            // Mathf.Max keeps the timer at one clip length when aLoop is 0.
            GameObject.Destroy(newAudioSource, anAudioClip.length * Mathf.Max(1, aLoop));
        }
        newAudioSource.Play();

        return newAudioSource;
    }

    public static AudioSource PlaySFX(string aSFXName) {
        return PlaySFX(aSFXName, 1.0f, 0);
    }

    public static AudioSource PlaySFX(string aSFXName, float aVolume) {
        return PlaySFX(aSFXName, aVolume, 0);
    }

    /// <summary>
    /// Loads Audio/SFX/&lt;name&gt;_SFX from Resources and applies the same aLoop rules as the clip
    /// overload; returns null when audio is disabled or the clip is missing.
    /// </summary>
    public static AudioSource PlaySFX(string aSFXName, float aVolume, int aLoop) {
        if (debugNoAudio) {
            return null;
        }

        AudioClip theAudioClip = Resources.Load("Audio/SFX/" + aSFXName + "_SFX") as AudioClip;
        if (theAudioClip == null) {
            Debug.Log("[Audio] PlaySFX(). No such clip. Name was: " + aSFXName + "_SFX");
            return null;
        }

        AudioSource newAudioSource = audio.AddComponent<AudioSource>();
        newAudioSource.outputAudioMixerGroup = sfxGroup;

        newAudioSource.clip = theAudioClip;
        // This is the source's own volume, separate from the mixer levels set by SFXVolume.
        newAudioSource.volume = aVolume;
        if (aLoop != 0) {
            newAudioSource.loop = true;
        }
        if (aLoop >= 0) {
            GameObject.Destroy(newAudioSource, theAudioClip.length * Mathf.Max(1, aLoop));
        }
        newAudioSource.Play();

        return newAudioSource;
    }

    public static AudioSource PlayMusic(string aMusicName) {
        // Music defaults to aLoop -1, looping until it is stopped or faded out.
        return PlayMusic(aMusicName, 1.0f, -1);
    }
    public static AudioSource PlayMusic(string aMusicName, float aVolume) {
        return PlayMusic(aMusicName, aVolume, -1);
    }

    /// <summary>
    /// Works like the named SFX overload, but loads from Audio/Music with the _MSC suffix and
    /// routes to the Music group.
    /// </summary>
    public static AudioSource PlayMusic(string aMusicName, float aVolume, int aLoop) {
        if (debugNoAudio) {
            return null;
        }

        AudioClip theAudioClip = Resources.Load("Audio/Music/" + aMusicName + "_MSC") as AudioClip;
        if (theAudioClip == null) {
            Debug.Log("[Audio] PlayMusic(). No such clip. Name was: " + aMusicName + "_MSC");
            return null;
        }

        AudioSource newAudioSource = audio.AddComponent<AudioSource>();
        newAudioSource.outputAudioMixerGroup = musicGroup;

        newAudioSource.clip = theAudioClip;
        newAudioSource.volume = aVolume;
        if (aLoop != 0) {
            newAudioSource.loop = true;
        }
        if (aLoop >= 0) {
            GameObject.Destroy(newAudioSource, theAudioClip.length * Mathf.Max(1, aLoop));
        }
        newAudioSource.Play();

        return newAudioSource;
    }

    /// <summary>
    /// Needs the full clip name, suffix included; returns an empty list when nothing on _Audio
    /// matches.
    /// </summary>
    public static List<AudioSource> FindAudioSource(string aClipName) {
        List<AudioSource> theAudioSources = new List<AudioSource>();
        AudioSource[] sfx = audio.GetComponents<AudioSource>();
        foreach (var theAudioSource in sfx) {
            if (theAudioSource.clip.name == aClipName) {
                theAudioSources.Add(theAudioSource);
            }
        }
        return theAudioSources;
    }

    /// <summary>
    /// Defaults to a 0.5 s fade out; the target volume of 1 is read only by the To fade type.
    /// </summary>
    public static void FadeAudio(string aClipName) {
        List<AudioSource> theAudioSources = Audio.FindAudioSource(aClipName);
        Audio.FadeAudio(theAudioSources,FadeTypes.Out,0.5f,1.0f);
    }

    public static void FadeAudio(string aClipName, FadeTypes aFadeType, float aDuration) {
        List<AudioSource> theAudioSources = Audio.FindAudioSource(aClipName);
        Audio.FadeAudio(theAudioSources,aFadeType,aDuration,1.0f);
    }

    public static void FadeAudio(string aClipName, FadeTypes aFadeType, float aDuration, float aTargetVolume) {
        List<AudioSource> theAudioSources = Audio.FindAudioSource(aClipName);
        Audio.FadeAudio(theAudioSources,aFadeType,aDuration,aTargetVolume);
    }

    public static void FadeAudio(AudioSource anAudioSource) {
        List<AudioSource> theAudioSources = new List<AudioSource>();
        theAudioSources.Add(anAudioSource);
        Audio.FadeAudio(theAudioSources,FadeTypes.Out,0.5f,1.0f);
    }

    public static void FadeAudio(AudioSource anAudioSource, FadeTypes aFadeType, float aDuration) {
        List<AudioSource> theAudioSources = new List<AudioSource>();
        theAudioSources.Add(anAudioSource);
        Audio.FadeAudio(theAudioSources,aFadeType,aDuration,1.0f);
    }

    public static void FadeAudio(AudioSource anAudioSource, FadeTypes aFadeType, float aDuration, float aTargetVolume) {
        List<AudioSource> theAudioSources = new List<AudioSource>();
        theAudioSources.Add(anAudioSource);
        Audio.FadeAudio(theAudioSources,aFadeType,aDuration,aTargetVolume);
    }

    /// <summary>
    /// Adds one FadeAudio component to _Audio per source, so each fades on its own; an Out fade
    /// removes its source when it ends.
    /// </summary>
    public static void FadeAudio(List<AudioSource> anAudioSourceList, FadeTypes aFadeType, float aDuration, float aTargetVolume) {
        if (debugNoAudio) {
            return;
        }
        foreach (AudioSource theAudioSource in anAudioSourceList) {
            FadeAudio theFade = audio.AddComponent<FadeAudio>();
            theFade.Initialize(theAudioSource,aFadeType,aDuration,aTargetVolume);
        }
    }
}
