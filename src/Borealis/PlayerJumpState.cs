/*
 * Jump state. Entry plays the jump animation, launches the character upward at JumpSpeed and plays
 * a jump sound. Update steers in the air until the character is grounded, then switches to Walk or
 * Idle depending on input. On exit it stops the landing particles, restarts them only when
 * grounded, and plays a landing sound.
 */
using UnityEngine;

namespace Borealis
{
	public class PlayerJumpState : State
	{
		public float MoveSpeed;
		public float JumpSpeed;
		public Animator animatorComponent;
		public Animation jumpAnimation;
		public PlayerFootsteps playerFootsteps;
		public GameObject PlayerModel;
		public CharacterController CC;
		public GameObject CamYawPivot;
		public GameObject landingParticleEffect;

		public PlayerJumpState(StateMachine stateMachine) : base(stateMachine) { }

		public override void OnEnter()
		{
			animatorComponent.currentAnimation = jumpAnimation;

			Vector3 velocity = Vector3.up * JumpSpeed;
			CC.Jump(velocity.y);
			playerFootsteps.PlayJumpSound(); // AUDIO LINE
		}

		public override void Update()
		{
			Vector3 dir = PlayerHelperFunctions.HandleInput(CamYawPivot, PlayerModel);
			bool noInput = dir == Vector3.zero;

			if (CC.isGrounded)
			{
				// if we have directional Input we'll move
				if (!noInput)
				{
					stateMachine.ChangeState("Walk");
				}
				// if we don't have directional Input we'll idle
				else
				{
					stateMachine.ChangeState("Idle");
				}
			}
			else
			{
				// Air steering uses the same camera-relative direction as walking; no move is
				// applied on the landing frame.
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

                if (CC.isGrounded)
                {
                    landParticle.Start();
                }
            }

            playerFootsteps.PlayRandomLandingSound(); // AUDIO LINE
		}
	}
}
