using System.Collections.Generic;
using UnityEngine;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.FSM;
using Disney.MobileNetwork;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Manager for all game state updated objects.
    /// Manages all state updates for game objects.
    /// </summary>
    public class GameStateObjectManager : MonoBehaviour
    {
        #region Singleton
        /// <summary>
        /// Only one manager is kept; the static Add and Remove calls are silently dropped while no
        /// instance exists.
        /// </summary>
        private static GameStateObjectManager m_instance;
        #endregion

        #region Members
        /// <summary>
        /// List of game state objects
        /// </summary>
        private List<GameStateObject> m_gameObjects;
        /// <summary>
        /// List of game state objects set to obstacle scale impact
        /// </summary>
        private List<GameStateObject> m_gameObjects_Obstacles;
        /// <summary>
        /// List of game state objects set to character scale impact
        /// </summary>
        private List<GameStateObject> m_gameObjects_Characters;
        #endregion

        #region Static Interface
        /// <summary>
        /// Adds the GameStateObject to the list of managed game state objects
        /// </summary>
        /// <param name="_gameStateObject">GameStateObject to add</param>
        public static void AddGameStateObject(GameStateObject _gameStateObject)
        {
            // Objects that register before the manager's Awake or after its OnDestroy are never
            // tracked, and so are never paused or rescaled.
            if (m_instance != null)
                m_instance.AddGameObject(_gameStateObject);
        }

        /// <summary>
        /// Removes the GameStateObject from the list of managed game state objects
        /// </summary>
        /// <param name="_gameStateObject">GameStateObject to remove</param>
        public static void RemoveGameStateObject(GameStateObject _gameStateObject)
        {
            if (m_instance != null)
                m_instance.RemoveGameObject(_gameStateObject);
        }
        #endregion

        #region MonoBehaviour
        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        public void Awake()
        {
            // Initialize the singleton
            if (m_instance == null)
            {
                // The lists are created only for the first instance; a duplicate instance leaves
                // its lists null, logs and disables itself.
                m_instance = this;

                // Instantiate member variables
                m_gameObjects = new List<GameStateObject>();
                m_gameObjects_Obstacles = new List<GameStateObject>();
                m_gameObjects_Characters = new List<GameStateObject>();
            }
            else
            {
                // The duplicate is not destroyed, but disabled so OnEnable never adds listeners that
                // would walk its null lists.
                Disney.LaunchPadFramework.Logger.LogFatal(this, "Multiple instances of Singleton class " + typeof(GameStateObjectManager).Name);
                enabled = false;
            }
        }

        /// <summary>
        /// This function is called when the MonoBehaviour will be destroyed
        /// </summary>
        public void OnDestroy()
        {
            // Only the owning instance clears the shared state, so destroying a duplicate cannot
            // reset the singleton.
            if (m_instance == this)
            {
                // Clear the member variables
                m_gameObjects.Clear();
                m_gameObjects_Obstacles.Clear();
                m_gameObjects_Characters.Clear();

                // Clear the singleton instance
                m_instance = null;
            }
        }

        /// <summary>
        /// This function is called when the object becomes enabled and active
        /// </summary>
        public void OnEnable()
        {
            // Add for game flow state
            if (Service.IsSet<GameFlowStateMachine>())
            {
                // Listeners attach to the current game state's dispatcher; if the game state
                // changes later, these listeners are not moved to it.
                var gameStateDispatcher = Service.Get<GameFlowStateMachine>().GameState.EventDispatcher;

                // Pre update event for updating the animation speed scales
                gameStateDispatcher.AddListener<StatePreUpdateEvent>(OnGameStatePreUpdate, EventDispatcher.Priority.HIGH);
                // Entering a game state counts as unpause and exiting counts as pause.
                gameStateDispatcher.AddListener<StateEnterEvent>(OnGameStateEnter, EventDispatcher.Priority.DEFAULT);
                gameStateDispatcher.AddListener<StateExitEvent>(OnGameStateExit, EventDispatcher.Priority.DEFAULT);
            }

            // Add for loading state
            if (Service.IsSet<EventDispatcher>())
            {
                var loadingStateDispatcher = Service.Get<EventDispatcher>();

                // Any loading progress report pauses every object; nothing in this manager resumes
                // them when loading ends, except the next state enter.
                loadingStateDispatcher.AddListener<LoadingProgressEvent>(OnLoadingProgress, EventDispatcher.Priority.DEFAULT);
            }
        }

        /// <summary>
        /// This function is called when the object is disabled
        /// </summary>
        public void OnDisable()
        {
            // Remove from game flow state
            if (Service.IsSet<GameFlowStateMachine>())
            {
                // Removal must use the same dispatcher as registration; if the state or service
                // changed meanwhile, the old listeners stay attached.
                var gameStateDispatcher = Service.Get<GameFlowStateMachine>().GameState.EventDispatcher;

                // High priority on pre update lets speed scales apply before other listeners do
                // their frame work.
                gameStateDispatcher.RemoveListener<StatePreUpdateEvent>(OnGameStatePreUpdate);
                gameStateDispatcher.RemoveListener<StateEnterEvent>(OnGameStateEnter);
                gameStateDispatcher.RemoveListener<StateExitEvent>(OnGameStateExit);
            }

            // Remove from loading state
            if (Service.IsSet<EventDispatcher>())
            {
                var loadingStateDispatcher = Service.Get<EventDispatcher>();

                loadingStateDispatcher.RemoveListener<LoadingProgressEvent>(OnLoadingProgress);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Called on pre update to check for speed scale changed
        /// </summary>
        /// <param name="_preUpdateEvent">Pre update event</param>
        /// <returns>EventAction.PROPAGATE</returns>
        private bool OnGameStatePreUpdate(StatePreUpdateEvent _preUpdateEvent)
        {
            // Check obstacle delta time
            // Update states if being changed
            if (GameDeltaTime.ObstacleScaleChanged)
            {
                // Only objects registered with obstacle impact receive this value; objects with
                // any other impact value are never rescaled here.
                var newObstacleScaleSpeed = GameDeltaTime.ObstacleSpeedScale;

                m_gameObjects_Obstacles.ForEach(gameObject =>
                {
                    gameObject.OnSpeedScaleChanged(newObstacleScaleSpeed);
                });
            }

            // Check character delta time
            // Update states if being changed
            if (GameDeltaTime.CharacterSpeedScaleChanged)
            {
                var newCharacterScaleSpeed = GameDeltaTime.CharacterSpeedScale;

                m_gameObjects_Characters.ForEach(gameObject =>
                {
                    gameObject.OnSpeedScaleChanged(newCharacterScaleSpeed);
                });
            }

            // Returning false lets the event carry on to other listeners.
            return false;
        }

        /// <summary>
        /// Called when the game state is unpaused
        /// </summary>
        /// <param name="_enterEvent">Event data</param>
        /// <returns>EventAction.PROPAGATE</returns>
        private bool OnGameStateEnter(StateEnterEvent _enterEvent)
        {
            // Each object is unpaused before its tweens resume, so animators and tweens run again
            // in the same frame.
            m_gameObjects.ForEach(gameObject =>
            {
                gameObject.OnUnpause();
            });

            m_gameObjects.ForEach(gameStateObject =>
            {
                // The true flag also resumes tweens on child objects.
                iTween.Resume(gameStateObject.gameObject, true);
            });

            return false;
        }

        /// <summary>
        /// Called when the game state is paused
        /// </summary>
        /// <param name="_exitEvent">Event data</param>
        /// <returns>EventAction.PROPAGATE</returns>
        private bool OnGameStateExit(StateExitEvent _exitEvent)
        {
            m_gameObjects.ForEach(gameObject =>
            {
                gameObject.OnPause();
            });

            // The true flag also pauses tweens on child objects.
            m_gameObjects.ForEach(gameStateObject =>
            {
                iTween.Pause(gameStateObject.gameObject, true);
            });

            // Stop running audio when exiting
            AudioManager.StopRun();

            return false;
        }

        /// <summary>
        /// Called when loading progress is reported; pauses the game state objects
        /// </summary>
        /// <param name="_loadingProgressEvent">Event data</param>
        /// <returns>EventAction.PROPAGATE</returns>
        private bool OnLoadingProgress(LoadingProgressEvent _loadingProgressEvent)
        {
            // Only OnPause is called; iTween tweens keep running while loading.
            m_gameObjects.ForEach(gameObject =>
            {
                gameObject.OnPause();
            });

            return false;
        }

        /// <summary>
        /// Adds the GameStateObject to the list of managed game state objects
        /// </summary>
        /// <param name="_gameStateObject">GameStateObject to add</param>
        private void AddGameObject(GameStateObject _gameStateObject)
        {

            // No duplicate check is made; an object added twice is paused and scaled twice, and
            // one Remove leaves a copy behind.
            m_gameObjects.Add(_gameStateObject);

            // Each object also goes into at most one scale list, picked by its impact value at the
            // time it is added.
            if (_gameStateObject.DeltaTimeImpact == DeltaTimeImpact.OBSTACLE_IMPACT)
                m_gameObjects_Obstacles.Add(_gameStateObject);
            else if (_gameStateObject.DeltaTimeImpact == DeltaTimeImpact.CHARACTER_IMPACT)
                m_gameObjects_Characters.Add(_gameStateObject);
        }

        /// <summary>
        /// Removes the GameStateObject from the list of managed game state objects
        /// </summary>
        /// <param name="_gameStateObject">GameStateObject to remove</param>
        private void RemoveGameObject(GameStateObject _gameStateObject)
        {
            // Removal reads DeltaTimeImpact again, so changing that value while the object is
            // registered leaves a stale entry in the old list.
            m_gameObjects.Remove(_gameStateObject);

            if (_gameStateObject.DeltaTimeImpact == DeltaTimeImpact.OBSTACLE_IMPACT)
                m_gameObjects_Obstacles.Remove(_gameStateObject);
            else if (_gameStateObject.DeltaTimeImpact == DeltaTimeImpact.CHARACTER_IMPACT)
                m_gameObjects_Characters.Remove(_gameStateObject);
        }
        #endregion
    }
}
