/*
 * Standing state. Entry stops movement, plays the idle animation and, if a walk particle object is
 * set, arms its shutdown. Each frame it checks for walk, jump and fall transitions and plays a
 * random idle sound after every 15 seconds spent standing. Update does nothing while the game is
 * paused.
 */
using UnityEngine;

namespace Borealis
{
    public class PlayerIdleState : State
    {
        public Animator animatorComponent;
        public Animation idleAnimation;
        public CharacterController CC;
        public PlayerAudioManager playerAudioManager;
        public GameObject walkParticleSystem;

        private float idleTimer = 0f;
        private float idleInterval = 15f;
        private float particleDelayTimer = 0f;
        private bool shouldStopParticles = false;

        public PlayerIdleState(StateMachine stateMachine) : base(stateMachine) { }

        public override void OnEnter()
        {
            CC.Move(Vector3.zero);
            animatorComponent.currentAnimation = idleAnimation;
            idleTimer = 0f;

            if(walkParticleSystem != null)
            {
                Debug.Log("Idle, no particle");

                // The delay starts at 0, so the walk particles stop on the first unpaused Update.
                particleDelayTimer = 0f;
                shouldStopParticles = true;
            }
        }

        public override void Update()
        {
            if(GlobalSettings.pauseOn)
                return;

            // Input counts only when exactly one key of a pair is held, so W with S, or no keys at
            // all, reads as no input.
            bool noInput =
              (Input.GetKey(KeyCode.W) == Input.GetKey(KeyCode.S)) &&
              (Input.GetKey(KeyCode.A) == Input.GetKey(KeyCode.D));

            // Execution continues after ChangeState, so the timer, ground and particle checks
            // below still run in this frame.
            if (!noInput)
            {
                stateMachine.ChangeState("Walk");
            }

            idleTimer += Time.deltaTime;
            if (idleTimer >= idleInterval)
            {
                playerAudioManager?.PlayRandomIdleSound();
                idleTimer = 0f;
            }

            if (CC.isGrounded)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    stateMachine.ChangeState("Jump");
                }
            }
            else
            {
                stateMachine.ChangeState("Fall");
            }

            if (shouldStopParticles)
            {
                particleDelayTimer -= Time.deltaTime;
                if (particleDelayTimer <= 0f)
                {
                    ParticleSystem walkParticle = walkParticleSystem.GetComponent<ParticleSystem>();
                    walkParticle.startLifeTime = 0f;
                    walkParticle.Stop();
                    shouldStopParticles = false;
                }
            }
        }

        public override void OnExit() { idleTimer = 0; }
    }
}
