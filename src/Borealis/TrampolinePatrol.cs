/*
 * Moves an object back and forth between Point01 and Point02 in X and Z with eased motion, pausing
 * for pauseTime seconds at each end and facing along its travel direction. A sound starts at the
 * beginning of a leg when GlobalSettings.canPause allows and is stopped near the leg's end.
 */
using UnityEngine;
namespace Borealis
{
    public class TrampolinePatrol : MonoBehaviour
    {
        private float time;
        public float frequency = 1.0f;
        public Vector3 Point01;
        public Vector3 Point02;

        public float pauseTime = 2f;
        private float fixedPauseTime;
        private bool stateForward = false;
        private bool pauseOn = false;
        private Vector3 forwardRotation;
        private Vector3 backwardRotation;

        public AudioSource VrrSource;
        public AudioClip VrrClip;

        public override void Awake()
        {
            Vector3 dirF = (Point02 - Point01);
            Vector3 dirB = (Point01 - Point02);
            dirF.y = 0;
            dirB.y = 0;
            dirF = dirF.normalized;
            dirB = dirB.normalized;
            // Yaw uses Atan2(x, z) on the flattened direction, so 0 degrees faces +Z; a difference
            // of (1, 0, 0) gives 90 forward and -90 backward.
            float yawF = Mathf.Atan2(dirF.x, dirF.z) * Mathf.Rad2Deg;
            float yawB = Mathf.Atan2(dirB.x, dirB.z) * Mathf.Rad2Deg;
            backwardRotation = new Vector3(0, yawB, 0);
            forwardRotation = new Vector3(0, yawF, 0);
            fixedPauseTime = pauseTime;
            System.Random random = new System.Random();
            // Starts partway through its first leg, in a random direction.
            time = (float)random.NextDouble();
            stateForward = random.Next(2) == 0;
            if (VrrSource != null&&GlobalSettings.canPause)
                VrrSource.PlayOneShot(VrrClip);
        }

        float EaseInOut(float t)
        {
            // Smoothstep: 0 at 0, 0.5 at 0.5 and 1 at 1, with zero speed at both ends.
            return t * t * (3f - 2f * t);
        }
        public override void Update()
        {
            // Each leg lasts 1 / frequency seconds; clamping at 1 makes the end trigger the pause
            // on that same frame.
            if (!pauseOn)
                time = Mathf.Min(time + Time.deltaTime * frequency, 1);
            if (time >= 1)
            {
                pauseOn = true;
                pauseTime = fixedPauseTime;
                time = 0;
            }

            if (!pauseOn)
            {
                float easedTime = EaseInOut(time);
                Vector3 current = stateForward ? Vector3.Lerp(Point01, Point02, easedTime)
                    : Vector3.Lerp(Point02, Point01, easedTime);
                if (VrrSource != null)
                    if (time > 0.9f)
                    {
                        VrrSource.Stop();
                    }
                // Only X and Z follow the path; the object's own Y is kept, so the points' Y
                // values have no effect.
                transform.localPosition = new Vector3(current.x,transform.localPosition.y,current.z);
                transform.localRotation = stateForward ? new Vector3(forwardRotation) : new Vector3(backwardRotation);
            }
            else
            {
                pauseTime -= Time.deltaTime;
                if (pauseTime <= 0)
                {
                    // After the pause the direction flips and the next leg starts from time 0.
                    pauseOn = false;
                    stateForward = !stateForward;
                    if (VrrSource != null&&GlobalSettings.canPause)
                        VrrSource.PlayOneShot(VrrClip);
                }
            }
        }
    }
}
