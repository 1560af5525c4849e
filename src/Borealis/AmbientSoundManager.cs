/*
 * Plays an assigned ambient clip once through a single audio source when the component starts.
 * Callers can stop the sound or switch to another clip.
 */
namespace Borealis
{
    public class AmbientSoundManager : MonoBehaviour
    {
        public AudioSource ambientSource;
        public AudioClip AmbientClip;
        private bool isHappyMood;

        public override void Start()
        {
            if (AmbientClip == null) return;
			PlayAmbientClip(AmbientClip);

		}
		public void StopAmbient()
		{
			ambientSource.Stop();
		}

		public void PlayAmbientClip(AudioClip clip)
		{
			ambientSource.Stop();
			ambientSource.PlayOneShot(clip);
		}
    }
}
