/*
 * Keeps playerInZone true while the assigned Player is inside this trigger, matching by
 * InstanceID; other colliders entering or leaving change nothing.
 */
namespace Borealis
{
    public class ZoneChecker : MonoBehaviour {
        public GameObject Player;
        public bool playerInZone = false;

        public override void OnTriggerEnter(Collider other)
        {
            if (other.InstanceID == Player.InstanceID)
            {
                playerInZone = true;
            }
        }

        public override void OnTriggerExit(Collider other)
        {
            if (other.InstanceID == Player.InstanceID)
            {
                playerInZone = false;
            }
        }


    }
}
