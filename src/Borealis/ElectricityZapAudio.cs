using System;

namespace Borealis
{
    /// <summary>
    /// Plays a clip at random intervals between minInterval and maxInterval seconds until every
    /// power button is pressed.
    /// </summary>
    public class ElectricityZapAudio : MonoBehaviour
    {

        private AudioSource audioSource; // AudioSource attached to the GameObject
        public AudioClip zapClip; // The electricity clip to play
        /// <summary>
        /// Static so all instances share one generator; instances created at once would otherwise
        /// get similar sequences.
        /// </summary>
        private static System.Random random = new System.Random();
        public float minInterval = 3f; // Minimum time between clips
        public float maxInterval = 7f; // Maximum time between clips
        private float zapTimer = 0f;
        private float nextInterval;

        public override void Awake()
        {
            // Ensure AudioSource is attached
            if (!gameObject.HasComponent<AudioSource>()) gameObject.AddComponent<AudioSource>();
            audioSource = gameObject.GetComponent<AudioSource>();

            // Initialize the first random interval
            zapTimer = 0f;
            nextInterval = RandomRange(minInterval, maxInterval);
        }

        public override void Update()
        {
            // If all button are pressed, we don't want to play zapping sound (for Level 2)
            if (PowerButtonManager.AreButtonsPressed()) return;

            // Track time for random intervals
            zapTimer += Time.deltaTime;

            // Play the zap sound when the timer exceeds the random interval
            if (zapTimer >= nextInterval)
            {
                // Resetting to 0 instead of subtracting the interval drops any overshoot, so gaps
                // run slightly longer than drawn.
                zapTimer = 0f; // Reset timer
                nextInterval = RandomRange(minInterval, maxInterval); // Set a new random interval

                if (zapClip != null)
                {
                    audioSource.PlayOneShot(zapClip); // Play the clip once
                }
            }
        }

        private float RandomRange(float min, float max)
        {
            // Use the shared instance
            int randomValue = random.Next(int.MaxValue); // Generate a random integer
            // Next(int.MaxValue) gives values below int.MaxValue, so this is in [0, 1); with 3 and
            // 7, 0.5 yields 5 seconds.
            float randomFloat = randomValue / (float)int.MaxValue; // Normalize to 0-1
            return min + randomFloat * (max - min); // Scale to range
        }
    }
}
