using System.Collections.Generic;

namespace Borealis
{
    /// <summary>
    /// Holds named states and runs the current one. ChangeState switches at once, also from inside
    /// a state's Update and to the state that is already current, so that state re-enters.
    /// </summary>
    public class StateMachine
    {
        private Dictionary<string, State> states = new Dictionary<string, State>();
        private State currentState;

        public void AddState(string name, State state)
        {
            states[name] = state;
        }

        public T GetState<T>(string name) where T : State
        {
            return (T)states[name];
        }

        public void ChangeState(string name)
        {
            if (currentState != null)
                currentState.OnExit();
            currentState = states[name];
            currentState.OnEnter();
        }

        public void OnUpdate()
        {
            if (currentState != null)
                currentState.Update();
        }
    }
}
