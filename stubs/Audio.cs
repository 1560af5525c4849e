// Stands in for the engine's scripting API (namespace Borealis): audio sources, listeners and the
// mixer volumes, recorded so the host can read them back. A plain stand-in; not the engine.
using System.Collections.Generic;

namespace Borealis
{
    public class AudioClip
    {
    }

    /// <summary>One PlayOneShot call: the clip and the parameters it was played with.</summary>
    public class PlayedClip
    {
        public AudioClip clip;
        public string[] values;
        public string[] names;
    }

    public class AudioSource : Component
    {
        /// <summary>Every clip played, in order.</summary>
        public readonly List<PlayedClip> played = new List<PlayedClip>();
        public int stops { get; private set; }
        public bool isPlaying { get; private set; }

        public int PlayOneShot(AudioClip clip)
        {
            return PlayOneShot(clip, null, null);
        }

        public int PlayOneShot(AudioClip clip, string[] values, string[] names)
        {
            played.Add(new PlayedClip { clip = clip, values = values, names = names });
            isPlaying = true;
            return played.Count;
        }

        public void Stop()
        {
            stops++;
            isPlaying = false;
        }
    }

    public class AudioListener : Component
    {
        /// <summary>The listener last made current.</summary>
        public static AudioListener current { get; internal set; }

        public void SetListener()
        {
            current = this;
        }
    }

    public static class AudioManager
    {
        public static float masterVolume { get; private set; } = 1f;
        public static float musicVolume { get; private set; } = 1f;
        public static float sfxVolume { get; private set; } = 1f;

        public static void SetMasterVolume(float volume) { masterVolume = volume; }
        public static void SetMusicVolume(float volume) { musicVolume = volume; }
        public static void SetSFXVolume(float volume) { sfxVolume = volume; }

        internal static void Reset()
        {
            masterVolume = musicVolume = sfxVolume = 1f;
        }
    }
}
