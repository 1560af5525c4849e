namespace Borealis
{
    /// <summary>
    /// One state of a StateMachine; the machine calls OnEnter when it switches to it, Update each
    /// frame while it is current, and OnExit when it switches away.
    /// </summary>
    public abstract class State
    {
        protected StateMachine stateMachine;

        public State(StateMachine stateMachine)
        {
            this.stateMachine = stateMachine;
        }

        public virtual void OnEnter() { }
        public virtual void Update() { }
        public virtual void OnExit() { }
    }
}
