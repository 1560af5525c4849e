using UnityEngine;

namespace Borealis
{
    public class BGMManagerWithTransitions : Borealis.MonoBehaviour
    {
        public AudioSource bgmSource; // AudioSource to play the music
        public AudioClip sadBGM; // BGM for sad scenes

        // Start is called before the first frame update
        public override void Start()
        {
            PlayBGM(sadBGM);
        }

        // Play BGM once
        public void PlayBGM(AudioClip bgmClip)
        {
            // Stop current BGM and play the new one
            bgmSource.Stop();
            // PlayOneShot plays the clip once without assigning it as the source's clip, so the
            // music does not loop.
            bgmSource.PlayOneShot(bgmClip);
        }
    }
}
