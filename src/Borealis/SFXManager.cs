/*
 * Plays a clip once on sfxSource, doing nothing if either the source or the clip is null.
 */
namespace Borealis
{
    public class SFXManager : MonoBehaviour {
        public AudioSource sfxSource;
        public void PlaySFX(AudioClip sfxClip)
        {
            if (sfxSource != null && sfxClip != null)
            {
                sfxSource.PlayOneShot(sfxClip);
            }
        }
    }
}
