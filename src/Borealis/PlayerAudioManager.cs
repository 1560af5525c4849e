/*
 * Plays one fixed idle clip or one fixed injured clip as a one-shot on the assigned AudioSource,
 * depending on which public method is called.
 */
using UnityEngine;

namespace Borealis
{
    public class PlayerAudioManager : MonoBehaviour
    {
        public AudioSource audioSource;
        public AudioClip idleSound1;
        public AudioClip injuredSound1;

        private float idleTimer = 0f;
        private float idleInterval = 5f;
        private bool playerIsMoving = false;

        public void PlayRandomIdleSound()
        {
            audioSource.PlayOneShot(idleSound1);
        }

        public void PlayRandomInjuredSound()
        {
            audioSource.PlayOneShot(injuredSound1);
        }


    }
}
