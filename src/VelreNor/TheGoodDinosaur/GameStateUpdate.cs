/*
 * Forwards each StateUpdateEvent from the game flow state machine's current GameState to every
 * IGameStateUpdate component on this GameObject, passing one adjusted delta time. Awake gathers
 * the components, and OnEnable and OnDisable attach and detach the listener, using the Priority
 * field.
 */
using UnityEngine;
using System.Collections.Generic;
using Disney.MobileNetwork;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.FSM;

namespace VelreNor.TheGoodDinosaur
{
    public class GameStateUpdate : MonoBehaviour
    {

        public DeltaTimeImpact DeltaTimeImpact;
        public EventDispatcher.Priority Priority;

        private List<IGameStateUpdate> m_updateComponents;

        public void Awake() {
            m_updateComponents = new List<IGameStateUpdate>();
            // The list is built once here, so IGameStateUpdate components added after Awake never
            // get updates.
            IGameStateUpdate[] updateComponents = GetComponents<IGameStateUpdate>();
            for (int i = 0; i < updateComponents.Length; i++) {
                m_updateComponents.Add (updateComponents [i]);
            }
        }

        public void OnEnable()
        {
            // If the service is not set yet, no listener is added and this object gets no updates
            // until it is disabled and enabled again.
            if (Service.IsSet<GameFlowStateMachine>()) {
                Service.Get<GameFlowStateMachine>().GameState.EventDispatcher.AddListener<StateUpdateEvent>(OnGameStateUpdate, Priority);
            }
        }

        public void OnDisable()
        {
            if (Service.IsSet<GameFlowStateMachine>()) {
                Service.Get<GameFlowStateMachine>().GameState.EventDispatcher.RemoveListener<StateUpdateEvent>(OnGameStateUpdate);
            }
        }
        private bool OnGameStateUpdate(StateUpdateEvent _updateEvent) {
            // The delta is computed once per event and shared by every component.
            float adjustedDelta = GameDeltaTime.GetDeltaTime(DeltaTimeImpact);
            m_updateComponents.ForEach((component) => {
                component.OnGameStateUpdate(adjustedDelta);
            });
            return false;
        }
    }
}
