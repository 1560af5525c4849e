using UnityEngine;

namespace Borealis
{

    public class RatWalkingAudio : Borealis.MonoBehaviour
    {
        private AudioSource audioSource;
        public AudioClip grassStep;
        private bool isWalking = false;

        // Footsteps
        private float footstepInterval = 0.35f; // Interval between footsteps in seconds
        private float footstepTimer = 0f;

        /// <summary>
        /// The AudioSource is fetched in Awake, so it is ready before the first Update.
        /// </summary>
        public override void Awake()
        {
            // Get AudioSource component attached to the GameObject
            audioSource = gameObject.GetComponent<AudioSource>();
        }

        public override void Update()
        {
            
            if (!isWalking)
                return;

            

            // Play footsteps sound at intervals
            footstepTimer += Time.deltaTime;
            if (footstepTimer >= footstepInterval)
            {

                PlayFootstep();
                // The timer resets to zero instead of subtracting the interval, so leftover time
                // is lost. With 0.1 s frames, steps land every 0.4 s.
                footstepTimer = 0f;
            }
        }

        // Method to start walking
        public void StartWalking()
        {
            isWalking = true;
            // Starting at the interval makes the first step play on the next Update instead of
            // 0.35 s later.
            footstepTimer = footstepInterval;
        }

        // Method to stop walking
        public void StopWalking()
        {
            isWalking = false;
            footstepTimer = 0f;
        }

        // Method to play footstep sound
        private void PlayFootstep()
        {
            audioSource.PlayOneShot(grassStep); // Play the one-shot sound clip
        }
    }
}
