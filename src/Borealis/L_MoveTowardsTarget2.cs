/*
 * Behaviour-tree action that chases the player: each update it checks whether the player is within
 * view range, inside the enemy's view cone and visible by raycast, then steps the enemy toward the
 * player on the ground plane. It reports running while chasing, and failure when the player is out
 * of range or unseen, when the enemy is outside its x/z boundary box, or when the direction is too
 * short to normalize. OnEnter must run before updates because it finds the player that every
 * update reads. Boundaries and speed are loaded from EnemyStorage while both boundary corners are
 * still zero. At close range it knocks the player back, guarded by a blackboard flag, and
 * wasChasing lets the back-to-patrol sound play once when a chase ends.
 */
using System;
using System.Numerics;
using Borealis;

namespace Borealis
{
    [BTNodeClassAttribute(NodeType.Action)]
    public class L_MoveTowardsTarget2 : BehaviourNode
    {
        private Vector3 targetPosition;
        private float moveSpeed;
        private GameObject playerEntity;
        private GameObject closestCheeseEntity;
        /// <summary>
        /// Both corners at zero mean "not loaded yet"; OnUpdate reloads boundaries and speed from
        /// EnemyStorage for as long as both stay zero.
        /// </summary>
        private Vector3 boundaryMin = Vector3.zero;
        private Vector3 boundaryMax = Vector3.zero;
        /// <summary>
        /// Range in world units beyond which the player is neither seen nor chased.
        /// </summary>
        private float maxViewDistance = 30f;
        /// <summary>
        /// Full cone width in degrees; the test compares against half of it, so 90 allows 45
        /// degrees either side of the facing.
        /// </summary>
        public float viewAngle = 90f;
        /// <summary>
        /// Layers the sight ray can hit; the player counts as seen only when it is the first hit
        /// among these layers.
        /// </summary>
        public int detectionLayers = (1 << 6) | (1 << 15) | (1 << 16);
        private float percentage;
        private float waitTimer;
        private float waitDuration = 3.0f;
        /// <summary>
        /// Set on each chasing frame, so that losing the player plays the back-to-patrol sound once
        /// and then clears it.
        /// </summary>
        private bool wasChasing = false;

        public L_MoveTowardsTarget2()
        {
            GetBlackboard().SetValue("closestRatDistance", viewAngle);
        }

        protected override void OnEnter()
        {
            // Keeps the first object found. If none is found only a warning is logged, and
            // playerEntity keeps whatever value it had before; OnUpdate reads it without a check.
            GameObject[] playerEnts = GameObject.FindObjectsWithLayerMask(15);
            if (playerEnts != null && playerEnts.Length > 0)
            {
                playerEntity = playerEnts[0];
            }
            else
            {
                Debug.LogWarning("[MoveTowardsTarget] No player found on Enter.");
            }

            OnLeafEnter();
        }

        protected override void OnUpdate(float dt, GameObject gameobject)
        {
            // Reading these once avoids three component lookups per frame; moveSpeed is loaded
            // only here.
            if (boundaryMin == Vector3.zero && boundaryMax == Vector3.zero)
            {
                boundaryMin = gameobject.GetComponent<EnemyStorage>().boundaryMin;
                boundaryMax = gameobject.GetComponent<EnemyStorage>().boundaryMax;
                moveSpeed = gameobject.GetComponent<EnemyStorage>().MovementSpeed;
            }

            // Radius in world units within which the player is knocked back.
            float stopChasingDistance = 8.0f;
            // Step 0: See if the player is within FOV and line of sight
            Transform ratTransform = gameobject.GetComponent<Transform>();
            Transform playerTransform = playerEntity.GetComponent<Transform>();

            Vector3 ratPos = ratTransform.position;
            Vector3 playerPos = playerTransform.position;

            Vector3 dirP = playerPos - ratPos;
            float distanceP = dirP.magnitude;

            bool targetFoundP = false;
            // The sight test only runs inside maxViewDistance; otherwise targetFoundP stays false
            // and the node fails further down.
            if (distanceP <= maxViewDistance)
            {
                // Flattening keeps a height difference from widening the angle; the length guard
                // avoids normalizing a zero vector when the player is straight above or below.
                dirP.y = 0;
                if (dirP.sqrMagnitude > 1e-12f)
                    dirP = dirP.normalized;

                // 2. FOV check
                Vector3 forward = -ratTransform.forward;
                // The facing used is the negated transform forward, flattened the same way so that
                // both vectors lie on the ground plane.
                forward.y = 0;
                if (forward.sqrMagnitude > 1e-12f)
                    forward = forward.normalized;

                // Clamping keeps Acos inside its domain when rounding pushes the dot slightly past
                // plus or minus one. Example: forward (0,0,1) and player direction (0.707,0,0.707)
                // give dot 0.707, an angle of 45 degrees, which just passes with viewAngle 90.
                float dot = Mathf.Clamp(Vector3.Dot(forward, dirP), -1f, 1f);
                float angle = Mathf.Acos(dot) * Mathf.Rad2Deg;

                if (angle <= viewAngle / 2f)
                {
                    // 3. Line of sight with Physics.Raycast
                    Vector3 origin = ratPos;
                    // The ray uses the unflattened direction, so it aims at the player's real
                    // height, and its length is distanceP, so it stops at the player.
                    Vector3 rayDirection = (playerPos - ratPos).normalized;

                    RaycastHit hit = default(RaycastHit);
                    bool hitSomething = Physics.Raycast(origin, rayDirection, ref hit, distanceP, detectionLayers);
                    if (hitSomething)
                    {
                        // Anything on the detection layers that lies between the enemy and the
                        // player is hit first and blocks sight.
                        if (hit.transform == playerTransform)
                        {
                            targetFoundP = true;
                        }
                    }   
                }
            }

            // Step 1: Get the player position
            targetPosition = playerEntity.GetComponent<Transform>().position;

            // Step 2: Calculate the direction and distance to the target
            Vector3 currentPosition = gameobject.GetComponent<Transform>().position;
            Vector3 direction = targetPosition - currentPosition;
            float distanceToPlayer = direction.magnitude;

            // Beyond range the enemy is stopped and the node fails, whether or not the player was
            // seen.
            if (distanceToPlayer > maxViewDistance)
            {
                gameobject.GetComponent<CharacterController>().Move(Vector3.zero);
                OnFailure();
                return;
            }

            // The bounds are inclusive and cover only x and z; height is ignored.
            bool inBoundary = currentPosition.x >= boundaryMin.x && currentPosition.x <= boundaryMax.x && currentPosition.z >= boundaryMin.z && currentPosition.z <= boundaryMax.z;
            // Step 3: Knock the player back when close enough and in sight
            if (distanceToPlayer <= stopChasingDistance && inBoundary && targetFoundP)
            {
                // The push is applied only while the flag is false and then the flag is set. There
                // is no return, so the same frame goes on into the chase step.
                if (!GetBlackboard().GetValue<bool>("playerKnockbackAnimationBool"))
                {
                    playerEntity.GetComponent<Borealis.ThirdPersonController>().KnockbackPlayer(gameobject.transform.position, 200f);
                }

                GetBlackboard().SetValue<bool>("playerKnockbackAnimationBool", true);
                percentage = 0;
            }

            // Being outside the boundary or losing sight fails the node even within knockback
            // range; the enemy is stopped first.
            if (!inBoundary || !targetFoundP)
            {
                if (wasChasing)
                {
                    RatSoundManager.UpdateRatSound(gameobject.InstanceID, distanceToPlayer, dt, gameobject.GetComponent<EnemyStorage>(), "BackToPatrol");
                    wasChasing = false;   // reset once we stop
                }

                gameobject.GetComponent<CharacterController>().Move(Vector3.zero);
                OnFailure();
                return;
            }

            // Flattened before it is normalized, so the step on the ground is the full moveSpeed.
            direction.y = 0;

            // Normalize if the direction vector for precision and correctness to avoid runtime errors
            if (direction.sqrMagnitude > 1e-6f)
            {
                direction = direction.normalized;
            }
            else
            {
                // Reached when the flat distance is 0.001 or less (squared length 1e-6), i.e. the
                // enemy stands almost directly above or below the player.
                OnFailure();
                return;
            }

            EnemyStorage ai = gameobject.GetComponent<EnemyStorage>();
            ai.SetAnimation("chasing");

            // The move is scaled by dt, so moveSpeed is in units per second.
            gameobject.GetComponent<CharacterController>().Move(direction * moveSpeed * dt);

            // Yaw from atan2(x, z): the +z axis gives 0 degrees and +x gives 90, so a direction of
            // (1,0,0) turns the enemy to 90 degrees.
            float lookAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            Vector3 newRotation = new Vector3(0.0f, lookAngle, 0.0f);
            gameobject.GetComponent<Transform>().rotation = newRotation;

            // The attack sound is updated on every chasing frame with the current distance to the
            // player.
            RatSoundManager.UpdateRatSound(gameobject.InstanceID, distanceToPlayer, dt, gameobject.GetComponent<EnemyStorage>(), "Attack");
            gameobject.GetComponent<EnemyStorage>().audioForFootsteps.AudioUpdate();
            wasChasing = true;
            OnRunning();
        }


        protected override void OnExit()
        {
            base.OnExit();
        }
    }
}
