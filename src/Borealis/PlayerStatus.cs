/*
 * Tracks the player's respawn checkpoint and runs the death sequence as a timer-driven phase
 * machine stepped in Update. The phases are a wait, a fade of the death screen to opaque, a hold,
 * and a fade back out. At the end of the hold the player is moved to the checkpoint, checkpoint
 * objects are reloaded and enemies return to their stored positions. Each caught path here ends in
 * StartDeathSequence, which ignores a call made while a sequence runs. Pausing is disabled for the
 * whole sequence.
 */
using Borealis;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Borealis
{
    public class PlayerStatus : MonoBehaviour
    {

        /// <summary>
        /// Respawn position. Start sets it to the spawn position, and SetCheckpoint replaces it.
        /// </summary>
        [Header("CheckPoint")]
        private Vector3 lastCheckpoint;
        public Boraelis.EnemyAI Enemy1;
        public Boraelis.EnemyAI Enemy2;
        public Boraelis.EnemyAI Enemy3;
        public Boraelis.EnemyAI Enemy4;
        public Boraelis.EnemyAI Enemy5;
        /// <summary>
        /// Only the non-null enemy slots, collected in Start; ResetAllEnemies walks this list.
        /// </summary>
        private List<Boraelis.EnemyAI> Enemies;
        public UI uiScript;

        [Header("DeathScreen")]
        public SpriteRenderer DeathScreen;
        public AudioClip deathscreenSound1;

        [Header("Respawn Sound")]
        public AudioSource audioSource;
        public AudioClip respawnSound1;

        /// <summary>
        /// When true, respawn also asks the checkpoint object manager to reload. The
        /// null-conditional call skips this if no instance exists.
        /// </summary>
        public bool useMgr = true;

        [Header("First Person")]
        private RemoteContoller rc;

        public override void Start()
        {
            // Taken from the same GameObject; StartDeathSequence dereferences it.
            rc = gameObject.GetComponent<RemoteContoller>();
            Enemies = new List<Boraelis.EnemyAI>();

            if (Enemy1 != null) Enemies.Add(Enemy1);
            if (Enemy2 != null) Enemies.Add(Enemy2);
            if (Enemy3 != null) Enemies.Add(Enemy3);
            if (Enemy4 != null) Enemies.Add(Enemy4);
            if (Enemy5 != null) Enemies.Add(Enemy5);

            // Until SetCheckpoint is called, death returns the player to where it stood when Start
            // ran.
            lastCheckpoint = transform.position;
        }

        public override void Update()
        {

            // K starts the death sequence directly.
            if (Input.GetKeyDown(KeyCode.K))
            {
                PlayerCaught();
            }

            HandleDeathScreenFade();
        }

        public void SetCheckpoint(Vector3 checkpointPosition)
        {
            lastCheckpoint = checkpointPosition;
            Debug.Log("Checkpoint set at: " + checkpointPosition);
        }

        public void PlayerCaughtByEnemy()
        {
            HandleCaughtSequence();
        }

        private void HandleCaughtSequence()
        {
            StartDeathSequence();
        }

        public void PlayerCaught()
        {
            StartDeathSequence();
        }

        private void ResetAllEnemies()
        {
            foreach (Boraelis.EnemyAI enemyAI in Enemies)
            {
                enemyAI.gameObject.transform.position = enemyAI.originalposition;
            }
        }

        // DeathScreen
        public float animationTime = 2.0f;
        /// <summary>
        /// With all four phases at their 2-second defaults the sequence takes about 8 seconds. Each
        /// phase ends on the first frame whose timer reaches its duration, and the overshoot is
        /// discarded.
        /// </summary>
        public float fadeInTime = 2.0f;
        public float holdTime = 2.0f;
        public float fadeOutTime = 2.0f;

        private float timer = 0.0f;
        /// <summary>
        /// While deathSequenceActive is true, exactly one of these phase flags is true.
        /// deathSequenceActive is cleared only when the fade-out ends.
        /// </summary>
        private bool isAnimating = false;
        private bool isFadingIn = false;
        private bool isHolding = false;
        private bool isFadingOut = false;
        public bool deathSequenceActive = false;

        /// <summary>
        /// Switches back to third person and blocks pausing until the fade-out ends. Calls while a
        /// sequence runs are ignored.
        /// </summary>
        public void StartDeathSequence()
        {
            if (deathSequenceActive)
                return;

            if (rc.isFirstPerson)
            {
                rc.ToggleView();
            }
            deathSequenceActive = true;
            isAnimating = true;
            isFadingIn = false;
            isHolding = false;
            isFadingOut = false;
            GlobalSettings.canPause = false;
            timer = 0.0f;
        }

        /// <summary>
        /// Each phase adds frame time to timer. On reaching its duration it resets timer to 0 and
        /// sets the next phase's flag, so one branch runs per frame and the next phase begins on
        /// the following frame.
        /// </summary>
        private void HandleDeathScreenFade()
        {
            if (isAnimating)
            {
                timer += Time.deltaTime;
                if (timer >= animationTime)
                {
                    isAnimating = false;
                    isFadingIn = true;
                    timer = 0.0f;
                    audioSource.PlayOneShot(deathscreenSound1);
                }
            }
            else if (isFadingIn)
            {
                timer += Time.deltaTime;
                float normalizedTime = timer / fadeInTime;
                // Alpha is timer / fadeInTime clamped to 0..1, so it is 0.5 one second into a
                // 2-second fade. RGB is forced to white every frame.
                DeathScreen.color = new Color(1f, 1f, 1f, Mathf.Clamp01(normalizedTime));
                if (timer >= fadeInTime)
                {
                    isFadingIn = false;
                    isHolding = true;
                    timer = 0.0f;
                }
            }

            else if (isHolding)
            {
                timer += Time.deltaTime;
                if (timer >= holdTime)
                {
                    isHolding = false;
                    isFadingOut = true;
                    timer = 0.0f;
                    audioSource.PlayOneShot(respawnSound1);
                    // Reset to the last saved checkpoint
                    transform.localPosition = new Vector3(lastCheckpoint.x, lastCheckpoint.y, lastCheckpoint.z);
                    transform.localRotation = new Vector3(0f, 0f, 0f);

                    // Use manager to reset checkpoints,
                    if (useMgr)
                        CheckpointObjectManager.InstanceObjectManager?.LoadAll();

                    // Each listed enemy goes back to its originalposition; enemies not assigned at
                    // Start are not moved.
                    ResetAllEnemies();
                }
            }

            else if (isFadingOut)
            {
                timer += Time.deltaTime;
                float normalizedTime = timer / fadeOutTime;
                // Alpha falls as the fade-out proceeds: 0.5 one second into a 2-second fade-out,
                // reaching 0 at the end.
                DeathScreen.color = new Color(1f, 1f, 1f, (1f - Mathf.Clamp01(normalizedTime)));
                if (timer >= fadeOutTime)
                {
                    isFadingOut = false;
                    deathSequenceActive = false;
                    // Pausing is re-enabled only here, once the screen is clear.
                    GlobalSettings.canPause = true;
                }
            }
        }

        private static System.Random random = new System.Random();
    }
}
