using UnityEngine;

namespace Borealis
{
	public class PlayerWalkState : State
	{
		public Animator animatorComponent;
		public Animation walkAnimation;
		public GameObject CamYawPivot;
		public GameObject PlayerModel;
		public CharacterController CC;
		public PlayerFootsteps fs;
		public float MoveSpeed;
		public GameObject walkParticleSystem;

		public PlayerWalkState(StateMachine stateMachine) : base(stateMachine) { }

		public override void OnEnter()
		{
			animatorComponent.currentAnimation = walkAnimation;

			if(walkParticleSystem != null)
			{
				Debug.Log("walk, have particle");

				ParticleSystem walkParticle = walkParticleSystem.GetComponent<ParticleSystem>();
				walkParticle.startLifeTime = 0.5f;
				walkParticle.Start();
			}
		}

		public override void Update()
		{
			if(GlobalSettings.pauseOn)
				return;

			// HandleInput also rotates the player model to face the move direction.
			Vector3 dir = PlayerHelperFunctions.HandleInput(CamYawPivot, PlayerModel);
			bool noInput = dir == Vector3.zero;

			// ChangeState does not end this Update. Jump, move and footstep logic below still run
			// this frame.
			if (noInput)
				stateMachine.ChangeState("Idle");

			if (CC.isGrounded)
			{
				// if we have directional Input we'll move
				// if we hit Jump button we will change to jump state
				if (Input.GetKeyDown(KeyCode.Space))
				{
					stateMachine.ChangeState("Jump");
				}

				
				// Horizontal movement only happens while grounded. Otherwise the player switches
				// to Fall.
				CC.Move(dir * MoveSpeed * Time.deltaTime);
			}
			else
			{
				// if we get off a edge or something the CC will not be grounded any more
				// we can transition to fall state
				stateMachine.ChangeState("Fall");
			}

			fs.AudioUpdate();
		}

		public override void OnExit() { }
	}
}
