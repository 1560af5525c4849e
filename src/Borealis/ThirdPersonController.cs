/*
 * Owns the player's character controller and a state machine with six named states: Idle, Walk,
 * Jump, Bounce, Fall and Knockback. Start fills each state with shared references and then enters
 * Idle. Each frame the current state runs, unless the game is paused or movement is disabled
 * globally. Other code triggers bounces and knockbacks by filling the target state's fields and
 * then switching to it, so those fields must be set before ChangeState runs.
 */
namespace Borealis
{
    public class ThirdPersonController : MonoBehaviour
    {
        [Header("External References")]
        public GameObject CamYawPivot;
        public GameObject PlayerModel;

        public GameObject walkParticles;
        public GameObject landingParticles;

        public PlayerFootsteps playerFootsteps;
        public PlayerAudioManager playerAudioManager;

        [Header("Custom Properties")]
        public float MoveSpeed = 5f;
        public float JumpSpeed = 3f;
        public float Gravity = 9.81f;
        public float RotationSpeed = 5f;

        public Animation idleAnimation;
        public Animation walkAnimation;
        public Animation jumpAnimation;
        public Animation knockbackAnimation;

        public Animator animatorComponent;

        private Vector3 VerticalVelocity;
        private bool IsMoving = false;

        private float idleTimer = 0f;
        private float idleInterval = 5f;

        
        /// <summary>
        /// The value lives in GlobalSettings, so it is shared with any other code that reads that
        /// setting rather than held per controller.
        /// </summary>
        private bool IsMovementDisable
        {
            get { return GlobalSettings.IsPlayerMovementDisable; }
            set { GlobalSettings.IsPlayerMovementDisable = value; }
        }

        private CharacterController CC;
        public StateMachine stateMachine;

        /// <summary>
        /// This passes straight through to the controller created in Start, so it needs Start to
        /// have run first.
        /// </summary>
        public Vector3 linearVelocity
        {
            get { return CC.linearVelocity; }
            set { CC.linearVelocity = value; }
        }
        /// <summary>
        /// Speed is the length of the whole velocity, vertical part included. For example, a
        /// velocity of (3, 0, 4) gives 5.
        /// </summary>
        public float CurrentPlayerSpeed { get => CC.linearVelocity.magnitude; }
        
        public override void Start()
        {
            // A single controller is created here and the same reference goes to every state
            // below, so all states move the same body.
            CC = new CharacterController(gameObject.InstanceID);
            stateMachine = new StateMachine();

            // Idle State
            stateMachine.AddState("Idle", new PlayerIdleState(stateMachine));
            // Each state is fetched back by the name it was added under, so the names passed to
            // AddState and GetState must match exactly.
            PlayerIdleState playerIdleState = stateMachine.GetState<PlayerIdleState>("Idle");
            playerIdleState.animatorComponent = animatorComponent;
            playerIdleState.idleAnimation = idleAnimation;
            playerIdleState.CC = CC;
            playerIdleState.playerAudioManager = playerAudioManager;
            playerIdleState.walkParticleSystem = walkParticles;

            // Walk State
            stateMachine.AddState("Walk", new PlayerWalkState(stateMachine));
            PlayerWalkState playerWalkState = stateMachine.GetState<PlayerWalkState>("Walk");
            playerWalkState.animatorComponent = animatorComponent;
            playerWalkState.walkAnimation = walkAnimation;
            playerWalkState.CamYawPivot = CamYawPivot;
            playerWalkState.PlayerModel = PlayerModel;
            playerWalkState.CC = CC;
            // MoveSpeed and JumpSpeed are float values copied into the states at Start. Changing
            // them on this component later does not reach the states.
            playerWalkState.MoveSpeed = MoveSpeed;
            playerWalkState.fs = playerFootsteps;
            playerWalkState.walkParticleSystem = walkParticles;

            // Jump State
            stateMachine.AddState("Jump", new PlayerJumpState(stateMachine));
            PlayerJumpState playerJumpState = stateMachine.GetState<PlayerJumpState>("Jump");
            playerJumpState.animatorComponent = animatorComponent;
            playerJumpState.jumpAnimation = jumpAnimation;
            playerJumpState.playerFootsteps = playerFootsteps;
            playerJumpState.PlayerModel = PlayerModel;
            playerJumpState.MoveSpeed = MoveSpeed;
            playerJumpState.JumpSpeed = JumpSpeed;
            playerJumpState.CC = CC;
            playerJumpState.CamYawPivot = CamYawPivot;
            playerJumpState.landingParticleEffect = landingParticles;

            // Bounce State
            stateMachine.AddState("Bounce", new PlayerBounceState(stateMachine));
            PlayerBounceState playerBounceState = stateMachine.GetState<PlayerBounceState>("Bounce");
            playerBounceState.animatorComponent = animatorComponent;
            playerBounceState.jumpAnimation = jumpAnimation;
            playerBounceState.playerFootsteps = playerFootsteps;
            playerBounceState.PlayerModel = PlayerModel;
            playerBounceState.MoveSpeed = MoveSpeed;
            playerBounceState.CC = CC;
            playerBounceState.CamYawPivot = CamYawPivot;
            playerBounceState.landingParticleEffect = landingParticles;

            // Fall State
            stateMachine.AddState("Fall", new PlayerFallState(stateMachine));
            PlayerFallState playerFallState = stateMachine.GetState<PlayerFallState>("Fall");
            playerFallState.animatorComponent = animatorComponent;
            playerFallState.jumpAnimation = jumpAnimation;
            playerFallState.playerFootsteps = playerFootsteps;
            playerFallState.PlayerModel = PlayerModel;
            playerFallState.MoveSpeed = MoveSpeed;
            playerFallState.JumpSpeed = JumpSpeed;
            playerFallState.CC = CC;
            playerFallState.CamYawPivot = CamYawPivot;
            playerFallState.landingParticleEffect = landingParticles;


            // Knockback State
            stateMachine.AddState("Knockback", new PlayerKnockbackState(stateMachine));
            PlayerKnockbackState playerKnockbackState = stateMachine.GetState<PlayerKnockbackState>("Knockback");
            playerKnockbackState.animatorComponent = animatorComponent;
            playerKnockbackState.knockbackAnimation = knockbackAnimation;
            playerKnockbackState.CC = CC;
            playerKnockbackState.playerAudioManager = playerAudioManager;

            // Idle is entered only after every state has been registered and filled in, so its
            // enter step finds its fields set.
            stateMachine.ChangeState("Idle");

        }

        public override void Update()
        {
            // While paused nothing runs, not even the zero move of the disabled branch.
            if (GlobalSettings.pauseOn) return;
            // With movement disabled the state machine is not updated, so the current state stays
            // where it was and a zero Move is issued instead.
            if (!IsMovementDisable) stateMachine.OnUpdate();
            else CC.Move(Vector3.zero);
        }

        public void AddVerticalVelocity(float velocity)
        {
            // The speed is set before ChangeState so the Bounce state has it when it takes over.
            PlayerBounceState playerBounceState = stateMachine.GetState<PlayerBounceState>("Bounce");
            playerBounceState.BounceSpeed = velocity;
            stateMachine.ChangeState("Bounce");
        }

        public void KnockbackPlayer(Vector3 ObjectOrigin, float Force)
        {            
            PlayerKnockbackState playerKnockbackState = stateMachine.GetState<PlayerKnockbackState>("Knockback");
            playerKnockbackState.Force = Force;
            // Origin and player position are copied as they are at the call, so the knockback uses
            // a snapshot rather than following the player afterwards.
            playerKnockbackState.Origin = new Vector3(ObjectOrigin.x, ObjectOrigin.y, ObjectOrigin.z);
            
            // PlayerStatus is looked up on each knockback and handed to the state.
            playerKnockbackState.PS = gameObject.GetComponent<PlayerStatus>();            
            playerKnockbackState.PlayerPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
            
            stateMachine.ChangeState("Knockback");
        }
        public void DisablePlayerMovement(bool toggle)
        {
            // This writes the global setting, so it affects any other code that reads it.
            IsMovementDisable = toggle;
        }

        public bool isPlayerGround()
        {
            return CC.isGrounded;
        }

    }
}
