/*
 * Bounces the player upward on contact and, in movement mode 1, bobs up and down on a sine wave
 * around its starting height.
 */
using UnityEngine;
namespace Borealis
{
    public class Trampoline : MonoBehaviour
    {
        private AudioSource audioSource;
        public AudioClip trampolineSound;
        public float bounceForce = 10.0f;
        public ThirdPersonController controller;
        public GameObject PlayerTrigger;

        public int movementMode = 0;
        public float amplitude = 1f;
        public float frequency = 1f;
        private Vector3 startPos;
        private float time;

        public override void Awake()
        {
            gameObject.AddComponent<AudioSource>();
            audioSource = gameObject.GetComponent<AudioSource>();
            startPos = new Vector3(transform.localPosition);
            System.Random random = new System.Random();
            // A random starting phase in [0, 2π) means trampolines created together are unlikely
            // to bob in step.
            time = (float)random.NextDouble() * Mathf.PI * 2f; 
        }
        public override void Update()
        {
            if (movementMode == 1)
            {
                // Height is startPos.y + sin(time) * amplitude; amplitude 1 gives a range of one
                // unit either side, and frequency 1 gives a period of about 6.28 seconds.
                time += Time.deltaTime * frequency;
                transform.localPosition = new Vector3(
                    transform.localPosition.x,
                    startPos.y + Mathf.Sin(time) * amplitude,
                    transform.localPosition.z);
            }
        }
        //bounce player upwards
        public override void OnTriggerEnter(Collider other)
        {
            //tag is player
            if (other.InstanceID == PlayerTrigger.InstanceID)
            {
                // Only the object whose instance ID matches PlayerTrigger counts; the force is
                // added to the controller's vertical velocity.
                controller.AddVerticalVelocity(bounceForce);
                audioSource.PlayOneShot(trampolineSound);
            }
        }
    }
}
