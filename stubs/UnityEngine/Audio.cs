// Plain stand-in for the Unity engine (UnityEngine): only what this project calls.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    // No sound is made: a clip is only a name and a length.
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        AudioClip() { }

        /// <summary>
        /// The channels and stream arguments are ignored here, while a Unity clip keeps its channel
        /// count.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }
    }

    // Keeps the play position against the real (unscaled) clock, as audio is not slowed by timeScale.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;

        float m_Volume = 1f;
        [System.NonSerialized] bool playing;
        [System.NonSerialized] bool paused;
        [System.NonSerialized] float startPosition;
        [System.NonSerialized] float startedAt;

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        float clipLength { get { return clip != null ? clip.length : 0f; } }
        float elapsed { get { return playing ? startPosition + Time.unscaledTime - startedAt : startPosition; } }

        public bool isPlaying { get { return playing && (loop || elapsed < clipLength); } }

        public void Play()
        {
            playing = true;
            paused = false;
            startPosition = 0f;
            startedAt = Time.unscaledTime;
        }

        public void Pause()
        {
            if (!playing) return;
            startPosition = elapsed;
            playing = false;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            playing = true;
            startedAt = Time.unscaledTime;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        // Stand-in: the host builds the mixer that Unity's editor would hold as an asset.
        public AudioMixer(string name) { this.name = name; }

        // Stand-in: adds a group with that name.
        public AudioMixerGroup AddGroup(string name)
        {
            AudioMixerGroup group = new AudioMixerGroup(name);
            groups.Add(group);
            return group;
        }

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return groups.FindAll(g => g.name.Contains(subPath)).ToArray();
        }

        /// <summary>
        /// Any name is stored here and true is returned, unlike Unity, which returns false for a
        /// name that is not an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup(string name)
        {
            this.name = name;
        }
    }
}
