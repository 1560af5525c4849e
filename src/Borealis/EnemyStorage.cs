/*
 * Holds a patrolling rat enemy's settings and presentation hooks. Awake filters up to eight
 * inspector checkpoints into patrolPoints, builds the three animations and records the starting
 * height. Voice lines and animation switching are exposed as methods for other code to call. Each
 * Update compares the current height with the starting height to detect a fall, so Awake must run
 * first for that baseline to exist.
 */
using System;
using System.Collections.Generic;

namespace Borealis
{
    public class EnemyStorage : MonoBehaviour
    {
        public float MovementSpeed;
        public Vector3 Checkpoint1;
        public Vector3 Checkpoint2;
        public Vector3 Checkpoint3;
        public Vector3 Checkpoint4;
        public Vector3 Checkpoint5;
        public Vector3 Checkpoint6;
        public Vector3 Checkpoint7;
        public Vector3 Checkpoint8;
        public Vector3 boundaryMin;
        public Vector3 boundaryMax;

        /// <summary>
        /// Rebuilt in Awake from the Checkpoint fields, so points entered here directly are
        /// replaced.
        /// </summary>
        public List<Vector3> patrolPoints;
        public bool loopPatrolPoint = false;
        /// <summary>
        /// Set and cleared only by CheckRatFall; hidden in the inspector because it is runtime
        /// state.
        /// </summary>
        [HideInInspector] public bool hasFallen = false;
        public AudioSource audioSource;
        public AudioClip ratPatrolSound1;
        public AudioClip ratBackToPatrolSound1;
        public AudioClip ratAttackSound1;
        public AudioClip ratFallingSound;
        public Animator animatorComponent;

        private static System.Random random = new System.Random();
        private Animation chaseAnimation;
        private Animation patrolAnimation;
        private Animation turnHeadAnimation;
        private float originalYPos;
        public PlayerFootsteps audioForFootsteps;

        public override void Awake()
        {
            // Add only non-zero checkpoints to the patrol points list
            patrolPoints = new List<Vector3>();
            AddCheckpointIfValid(Checkpoint1);
            AddCheckpointIfValid(Checkpoint2);
            AddCheckpointIfValid(Checkpoint3);
            AddCheckpointIfValid(Checkpoint4);
            AddCheckpointIfValid(Checkpoint5);
            AddCheckpointIfValid(Checkpoint6);
            AddCheckpointIfValid(Checkpoint7);
            AddCheckpointIfValid(Checkpoint8);
            
            chaseAnimation = new Animation(14307485213893437164ul);
            patrolAnimation = new Animation(13778179564241459037ul);
            turnHeadAnimation = new Animation(13049991431083055081ul);
            // Captured once and used by CheckRatFall as the height the fall distance is measured
            // from.
            originalYPos = this.gameObject.GetComponent<Transform>().position.y;
               
        }

        public override void Update()
        {
            CheckRatFall(this.gameObject.GetComponent<Transform>().position.y);
        }

        private void AddCheckpointIfValid(Vector3 checkpoint)
        {
            float epsilon = 1.0f; // ~1 unit
            // Squared length is compared with epsilon squared, so no square root is needed. A
            // checkpoint within 1 unit of the world origin counts as unset and is skipped: (0,0,0)
            // or (0.5,0.5,0) (sqrMagnitude 0.5) are dropped, while (2,0,0) (sqrMagnitude 4) is
            // kept.
            if (checkpoint.sqrMagnitude > epsilon * epsilon)
            {
                patrolPoints.Add(checkpoint);
            }
        }

        public void PlayRandomRatPatrolVoiceline()
        {
           audioSource.PlayOneShot(ratPatrolSound1);
        }

        public void PlayRatBackToPatrolVoiceline()
        {
            audioSource.PlayOneShot(ratBackToPatrolSound1);
        }

        public void PlayRatAttackVoiceline()
        {
            audioSource.PlayOneShot(ratAttackSound1);
        }

        public void SetAnimation(string name)
        {
            // Any unrecognised name falls back to the patrol animation, as does "patrol".
            switch (name)
            {
                case "turning head":
                    animatorComponent.currentAnimation = turnHeadAnimation;
                    break;
                case "chasing":
                    animatorComponent.currentAnimation = chaseAnimation;
                    break;
                case "patrol":
                    animatorComponent.currentAnimation = patrolAnimation;
                    break;
                default:
                    animatorComponent.currentAnimation = patrolAnimation;
                    break;
            }

        }

        public void StopRatVoiceLine()
        {
            // Stop is called only when the source is currently playing.
            if (audioSource.isPlaying) audioSource.Stop();
        }

        public void CheckRatFall(float currentYPos)
        {
            // Math.Abs makes rising more than 10 units count the same as dropping.
            float fallDistance = Math.Abs(currentYPos - originalYPos);
            // Example: start y=2, current y=-9 gives 11 > 10, so the sound plays once. hasFallen
            // then stops it from repeating every frame. Coming back within 10 units re-arms it,
            // and exactly 10 does not trigger it.
            if (!hasFallen && fallDistance > 10)
            {
                hasFallen = true;
                audioSource.PlayOneShot(ratFallingSound);
            }
            else if(hasFallen && fallDistance <= 10)
            {
                hasFallen = false;
            }
        }
    }
}
