/*
 * Airborne state that launches the character upward at BounceSpeed and plays the jump animation
 * and sound on entry. Each frame it steers in the air until grounded, then hands over to Walk or
 * Idle depending on input. On exit it stops the landing particles, restarts them only when
 * grounded, and plays a landing sound. Its logic matches the jump state except for the launch
 * speed field.
 */
using UnityEngine;

namespace Borealis
{
    public class PlayerBounceState : State
    {
        public float MoveSpeed;
        public float BounceSpeed;
        public Animator animatorComponent;
        public Animation jumpAnimation;
        public PlayerFootsteps playerFootsteps;
        public GameObject PlayerModel;
        public CharacterController CC;
        public GameObject CamYawPivot;
        public GameObject landingParticleEffect;

        public PlayerBounceState(StateMachine stateMachine) : base(stateMachine) { }

        public override void OnEnter()
        {
            animatorComponent.currentAnimation = jumpAnimation;

            Vector3 velocity = Vector3.up * BounceSpeed;
            CC.Jump(velocity.y);
            playerFootsteps.PlayJumpSound(); // AUDIO LINE
        }

        public override void Update()
        {
            Vector3 dir = PlayerHelperFunctions.HandleInput(CamYawPivot, PlayerModel);
            bool noInput = dir == Vector3.zero;
            // The grounded check comes before steering, so a landing frame switches state without
            // moving. HandleInput also turns the model toward the input, even in mid-air.
            if (CC.isGrounded && !noInput)
            {
                stateMachine.ChangeState("Walk");
            }
            else if (CC.isGrounded && noInput)
            {
                stateMachine.ChangeState("Idle");
            }
            else
            {
                CC.Move(dir * MoveSpeed * Time.deltaTime);
            }
        }

        public override void OnExit()
        {
            // Stop land particle
            if (landingParticleEffect != null)
            {
                ParticleSystem landParticle = landingParticleEffect.GetComponent<ParticleSystem>();
                landParticle.Stop();

                if(CC.isGrounded)
                {
                    landParticle.Start();
                }
            }

            playerFootsteps.PlayRandomLandingSound(); // AUDIO LINE
        }
    }
}
