/*
 * Silences ambient sound while an object tagged Player is inside this trigger volume, and on exit
 * restarts whatever clip the ambient manager currently holds as its AmbientClip.
 */
using UnityEngine;

namespace Borealis
{
    public class IndoorTrigger : MonoBehaviour
    {
        public AmbientSoundManager ambientManager;
        public override void OnTriggerEnter(Collider other)
        {
            // check for agent
            if (other.CompareTag("Player"))
            {
                ambientManager.StopAmbient();
            }
        }
        public override void OnTriggerExit(Collider other)
        {
            // check for agent
            if (other.CompareTag("Player"))
            {
                ambientManager.PlayAmbientClip(ambientManager.AmbientClip);
            }
        }
    }
}
