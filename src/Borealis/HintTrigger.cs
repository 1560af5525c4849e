/*
 * Plays a single hint clip the first time an object tagged Player enters the trigger; hasPlayed
 * then blocks every later entry.
 */
namespace Borealis
{
    public class HintTrigger : MonoBehaviour
    {
        [Header("Audio Settings")]
        public AudioSource audioSource;
        public AudioClip hintVoiceline1;

        private bool hasPlayed = false;

        //Plays the hint once when the player walks into the trigger.
        public override void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player") && !hasPlayed)
            {
                PlayRandomHintVoiceline();
            }
        }

        private void PlayRandomHintVoiceline()
        {
            audioSource.PlayOneShot(hintVoiceline1);
            hasPlayed = true;
        }
    }
}
