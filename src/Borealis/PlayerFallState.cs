/*
 * State for the player while airborne after a fall. It shows the jump animation and steers the
 * character controller from input taken relative to the camera pivot. On landing it hands off to
 * Walk if input is held, otherwise to Idle. Leaving the state plays a landing sound, and if the
 * player is grounded it replays the landing particles.
 */
namespace Borealis
{
    public class PlayerFallState : State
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
        

        public PlayerFallState(StateMachine stateMachine) : base(stateMachine) { }

        public override void OnEnter()
        {
            animatorComponent.currentAnimation = jumpAnimation;
        }

        public override void Update()
        {
            Vector3 move = PlayerHelperFunctions.HandleInput(CamYawPivot, PlayerModel);
            bool isMoving = move != Vector3.zero;

            // Both branches test the grounded flag before any move is made, so on the landing
            // frame the state changes and no air movement is applied.
            if (CC.isGrounded & isMoving)
            {
                stateMachine.ChangeState("Walk");
            }
            else if (CC.isGrounded && !isMoving)
            {
                stateMachine.ChangeState("Idle");
            }
            else
            {
                CC.Move(move * MoveSpeed * Time.deltaTime);
            }
        }

        public override void OnExit()
        {

            if (landingParticleEffect != null)
            {
                ParticleSystem ps = landingParticleEffect.GetComponent<ParticleSystem>();
                // Stopping first lets Start replay the effect from the beginning on each landing.
                ps.Stop();

                if (CC.isGrounded)
                {
                    ps.Start();
                }
            }

            playerFootsteps.PlayRandomLandingSound();
        
        }
    }
}
