/*
 * Behaviour-tree action that walks an enemy through its patrol points and pauses at each one. Each
 * update either advances a two-second head-turning pause, reporting running until the timer runs
 * out and then success after moving the point index, or walks toward the current point on the
 * ground plane, starting the pause once within 7 units. Points come from EnemyStorage when the
 * node's list is empty, and that component's loopPatrolPoint flag decides whether the route wraps
 * from the last point to the first or reverses. A fallen enemy just stands with the head-turning
 * animation. OnEnter must run before updates because it finds the player whose distance feeds the
 * patrol sound.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Borealis;

namespace Borealis
{
    [BTNodeClassAttribute(NodeType.Action)]
    public class L_Patrol2 : BehaviourNode
    {
        private GameObject playerEntity;
        /// <summary>
        /// Filled lazily from EnemyStorage.patrolPoints when empty; List is a reference type, so
        /// the assignment shares that list rather than copying it.
        /// </summary>
        public List<Vector3> PatrolPoints = new List<Vector3>();
        /// <summary>
        /// Moved only when a pause ends, by patrolDirection.
        /// </summary>
        private int currentPointIndex = 0;
        private float moveSpeed = 8.0f;
        private int patrolDirection = 1;   // 1 = forward, -1 = backward

        private bool _isTurningHead = false;
        private float _turnHeadTimer = 0.0f;
        /// <summary>
        /// Length of the pause at each point, in seconds.
        /// </summary>
        private float _turnHeadDuration = 2.0f;

        protected override void OnEnter()
        {
            // Keeps the first object found; with none found only a warning is logged and
            // playerEntity is still read in OnUpdate.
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
            EnemyStorage enemyStorage = gameobject.GetComponent<EnemyStorage>();

            // don’t do anything if you’re stunned
            if (enemyStorage.hasFallen)
            {

                // This branch calls none of OnRunning, OnSuccess or OnFailure, so no status is
                // reported while the enemy stays fallen.
                gameobject.GetComponent<CharacterController>().Move(Vector3.zero);
                gameobject.GetComponent<EnemyStorage>().SetAnimation("turning head");
            }
            else
            {

                // Step 1: Check for valid patrol points each Update
                if (PatrolPoints.Count == 0)
                {
                    // The list needs at least one point, because PatrolPoints[currentPointIndex]
                    // is read further down.
                    PatrolPoints = gameobject.GetComponent<EnemyStorage>().patrolPoints;
                }
    
                // Step 2: Find player position 
                Transform ratTransform = gameobject.GetComponent<Transform>();
                Transform playerTransform = playerEntity.GetComponent<Transform>();

                Vector3 currentPos = ratTransform.position;
                Vector3 targetPlayer = playerTransform.position;

                Vector3 toTarget = targetPlayer - currentPos;
                // distanceT is used only for the patrol sound.
                float distanceT = toTarget.magnitude;

                if (_isTurningHead)
                {
                    gameobject.GetComponent<EnemyStorage>().SetAnimation("turning head");

                    // The timer adds up frame time; after 2 seconds the pause ends.
                    _turnHeadTimer += dt;
                    if (_turnHeadTimer < _turnHeadDuration)
                    {
                        // Keep "running" to remain in turning head
                        OnRunning();
                    }
                    else
                    {
                        _isTurningHead = false;
                        _turnHeadTimer = 0f;
                        // Advancing the index and reporting success here, and not at arrival,
                        // keeps the pause and the next leg apart, so the tree sees each point as
                        // one completed action.
                        currentPointIndex += patrolDirection;
                        OnSuccess();
                    }
                }
                else
                {

                    // At the last point, time to go backwards
                    if (currentPointIndex >= PatrolPoints.Count - 1)
                    {
                        patrolDirection = -1;

                        if (gameobject.GetComponent<EnemyStorage>().loopPatrolPoint)
                        {
                            patrolDirection = 1;
                            if (currentPointIndex >= PatrolPoints.Count) currentPointIndex = 0;
                        }
                    }
                    // At the first point, time to go forward again
                    else if (currentPointIndex <= 0)
                    {
                        patrolDirection = 1;
                    }

                    // Step 3: Get the current patrol point
                    Vector3 targetPosition = PatrolPoints[currentPointIndex];
    
                    // Step 4: Calculate the direction and distance to the target
                    Vector3 currentPosition = gameobject.GetComponent<Transform>().position;
                    Vector3 direction = targetPosition - currentPosition;
                    float distance = direction.magnitude;

                    // The arrival radius uses the 3D distance, height included; arriving stops the
                    // enemy, starts the pause with a zeroed timer and reports running.
                    if (distance < 7.0f)
                    {
                        // Stop movement
                        gameobject.GetComponent<CharacterController>().Move(Vector3.zero);

                        _isTurningHead = true;
                        _turnHeadTimer = 0;

                        gameobject.GetComponent<EnemyStorage>().SetAnimation("turning head");

                        // Run the turning head for a while
                        OnRunning();

                        return;
                    }

                    // Check the direction is valid
                    if (direction.sqrMagnitude < 1e-12f)
                    {
                        OnFailure();
                    }
                    else
                    {
                        // Flattened before normalizing so that the step along the ground is the
                        // full speed.
                        direction.y = 0;
                        direction = direction.normalized;

                        // Yaw from atan2(x, z): +z gives 0 degrees and +x gives 90.
                        float lookAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
                        Vector3 newRotation = new Vector3(0.0f, lookAngle, 0.0f);
                        gameobject.GetComponent<Transform>().rotation = newRotation;

                        // Speed comes from EnemyStorage.MovementSpeed, not the moveSpeed field,
                        // and is scaled by dt below, so it is in units per second.
                        Vector3 movement = (direction * gameobject.GetComponent<EnemyStorage>().MovementSpeed);
                        gameobject.GetComponent<CharacterController>().Move(movement * dt);

                        gameobject.GetComponent<EnemyStorage>().SetAnimation("patrol");

                        // Footstep and rat sounds update only in play, while canPause is true.
                        if (GlobalSettings.canPause)
                        {
                            gameobject.GetComponent<EnemyStorage>().audioForFootsteps.AudioUpdate();
                            RatSoundManager.UpdateRatSound(gameobject.InstanceID, distanceT, dt, gameobject.GetComponent<EnemyStorage>(), "Patrol");
                        }

                        OnRunning();
                    }
                }
            }
        }

        protected override void OnExit()
        {
            base.OnExit();
        }
    }
}
