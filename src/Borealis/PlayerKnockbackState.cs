/*
 * Pushes the player away from Origin in the horizontal plane, with the force easing linearly to
 * zero over two seconds, then returns to Idle. Entry also plays an injured sound and starts the
 * death sequence.
 */
using UnityEngine;

namespace Borealis
{
    public class PlayerKnockbackState : State
    {
        public Vector3 Origin;
        public Vector3 PlayerPosition;
        public float Force;
        private float initialForce;
        public Animator animatorComponent;
        public Animation knockbackAnimation;
        public CharacterController CC;

        private float KnockbackTime = 1.3f;
        private float initialKnockbackTime = 1.3f;

        private Vector3 dir;

        public PlayerAudioManager playerAudioManager;
        public PlayerStatus PS;

        public PlayerKnockbackState(StateMachine stateMachine) : base(stateMachine) { }

        public override void OnEnter()
        {
            animatorComponent.currentAnimation = knockbackAnimation;
            dir = PlayerPosition - Origin;
            dir = dir.normalized;
            // y is zeroed after normalizing. An offset of (3, 4, 0) gives a direction of (0.6, 0,
            // 0), so the push runs at 0.6 of Force.
            dir.y = 0;
            KnockbackTime = 2f;
            initialKnockbackTime = KnockbackTime;
            initialForce = Force;
            playerAudioManager.PlayRandomInjuredSound();
            PS.StartDeathSequence();
        }

        public override void Update()
        {
            if (KnockbackTime > 0f)
            {
                CC.Move(dir * Force * Time.deltaTime);
                KnockbackTime -= Time.deltaTime;
                // Force scales with the remaining time: with initialForce 10, it is 5 one second
                // in. Force itself is overwritten and ends near zero, so a later entry starts from
                // whatever Force holds at that point.
                Force = (KnockbackTime / initialKnockbackTime) * initialForce;
            }
            else
                stateMachine.ChangeState("Idle");
        }

        public override void OnExit() { }
    }
}
