using UnityEngine;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.FSM;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Drives the game flow: one current state at a time, whose EventDispatcher receives the
    /// state's enter, exit and per-frame update events.
    /// </summary>
    public class GameFlowStateMachine : MonoBehaviour
    {
        /// <summary>
        /// A game flow state: its name and the dispatcher its listeners attach to.
        /// </summary>
        public class State
        {
            public readonly string Name;
            public readonly EventDispatcher EventDispatcher = new EventDispatcher();

            public State(string _name)
            {
                Name = _name;
            }
        }

        /// <summary>
        /// The current state; null until the first CreateStateMachine.
        /// </summary>
        public State GameState { get; private set; }

        /// <summary>
        /// Leaves the current state, if any, and enters a new state of the given name.
        /// </summary>
        /// <param name="_stateName">Name of the state to enter, one of StateMachineStates</param>
        public void CreateStateMachine(string _stateName)
        {
            if (GameState != null)
                GameState.EventDispatcher.DispatchEvent(new StateExitEvent());

            GameState = new State(_stateName);
            GameState.EventDispatcher.DispatchEvent(new StateEnterEvent());
        }

        /// <summary>
        /// Dispatches the pre-update, then the update event on the current state.
        /// </summary>
        public void Update()
        {
            if (GameState == null)
                return;

            GameState.EventDispatcher.DispatchEvent(new StatePreUpdateEvent());
            GameState.EventDispatcher.DispatchEvent(new StateUpdateEvent());
        }
    }
}
