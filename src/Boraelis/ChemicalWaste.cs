/*
 * Pushes the assigned player back with a force of 200 from the puddle's position and plays the
 * splash clip, but only when the collider entering the trigger is the assigned footstep object,
 * matched by instance ID.
 */
using Borealis;

namespace Boraelis
{
    public class ChemicalWaste : MonoBehaviour
    {
        public GameObject Footstep;
        public ThirdPersonController player;
        public AudioSource audioSource;
        public AudioClip puddleSound1;

        //Knocks the player back when their footstep object enters the puddle.
        public override void OnTriggerEnter(Collider other)
        {
            if (other.GetInstanceID() == Footstep.GetInstanceID())
            {
                player.KnockbackPlayer(gameObject.transform.position, 200f);
                audioSource.PlayOneShot(puddleSound1);
            }
        }
    }
}
