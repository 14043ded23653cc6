using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Game state object. This will deactivate the animator for game state pauses. 
    /// </summary>
    public class GameStateAnimatorObject : GameStateObject, IPooledComponent
    {
        #region Members
        /// <summary>
        /// Contains the animator components retrieved from child objects 
        /// </summary>
        protected List<Animator> m_animatorComponents;
        #endregion

        #region Initialization

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        public void Awake()
        {
            // Instantiate member variables
            m_animatorComponents = new List<Animator>();
            // Initialize is virtual, so a subclass override runs here; the list must already exist
            // because Initialize clears it first.
            Initialize();
        }

        /// <summary>
        /// Initialize the object
        /// </summary>
        /// <param name="waitForEndOfFrame">Wait until the end of the frame before finding the animators</param>
        public override void Initialize(bool waitForEndOfFrame = false)
        {
            // Clearing first makes repeated calls rebuild the list rather than append duplicate
            // animators.
            m_animatorComponents.Clear();
            if (waitForEndOfFrame)
                StartCoroutine(WaitForEndOfFrame());
            else
                FindAnimators();
        }

        /// <summary>
        /// Clear the list of animator components
        /// </summary>
        public void Clear()
        {
            m_animatorComponents.Clear();
        }

        /// <summary>
        /// Delay so that all sub objects do not report as inactive
        /// </summary>
        private IEnumerator WaitForEndOfFrame()
        {
            // Resumes after the frame's rendering, once children toggled during this frame report
            // their final state.
            yield return new WaitForEndOfFrame();
            FindAnimators();
        }

        /// <summary>
        /// Find the animators in child objects, including inactive ones.
        /// Required if we activate/deactivate any children
        /// </summary>
        private void FindAnimators()
        {
            // Passing true includes inactive children, so animators on children that are later
            // activated still get paused and scaled.
            var animators = GetComponentsInChildren<Animator>(true);
            for (int i = 0; i < animators.Length; i++)
            {
                m_animatorComponents.Add(animators[i]);
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        public override void OnEnable()
        {
            // Re-enables animators on activation so an object disabled while paused does not come
            // back frozen. This runs before base.OnEnable, so animators are already on when the
            // object becomes active.
            OnUnpause();

            // Allow the object to register listeners and become activated
            base.OnEnable();
        }

        /// <summary>
        /// Disables the animator
        /// </summary>
        public override void OnPause()
        {
            SetEnabled(false);
        }

        /// <summary>
        /// Enable animator
        /// </summary>
        public override void OnUnpause()
        {
            SetEnabled(true);
        }

        /// <summary>
        /// Stops the animator
        /// </summary>
        public void Stop()
        {
            // Stop sets speed rather than enabled, so a later OnUnpause does not restart playback;
            // only a speed scale change or OnSpawn does.
            m_animatorComponents.ForEach(animator =>
            {
                animator.speed = 0f;
            });
        }



        /// <summary>
        /// Called whenever the delta time spike ends
        /// </summary>
        /// <param name="_newSpeedScale">New speed scale</param>
        public override void OnSpeedScaleChanged(float _newSpeedScale)
        {
            UpdateSpeedScale(_newSpeedScale);
        }

        /// <summary>
        /// Sets enabled bool on the animator component
        /// </summary>
        /// <param name="_enabled">True = enabled, False = disabled</param>
        private void SetEnabled(bool _enabled)
        {
            m_animatorComponents.ForEach(animator =>
            {
                animator.enabled = _enabled;
            });
        }

        /// <summary>
        /// Called when the object is recycled by the pool manager
        /// </summary>
        public void OnReset()
        {
            // A pooled object may have been recycled while paused; re-enabling keeps its animators
            // from staying off on reuse.
            SetEnabled(true);
        }

        /// <summary>
        /// Updates the Animator speed property with new animation speed scale
        /// </summary>
        /// <param name="_newSpeedScale">new speed scale to be applied</param>
        private void UpdateSpeedScale(float _newSpeedScale)
        {
            m_animatorComponents.ForEach(animator =>
            {
                // The scale replaces the speed outright, so any speed set elsewhere, including 0
                // from Stop, is overwritten.
                animator.speed = _newSpeedScale;
            });
        }

        /// <summary>
        /// Called when the object is spawned
        /// </summary>
        public void OnSpawn()
        {
            // Update speed scale
            UpdateSpeedScale(GameDeltaTime.GetSpeedScale(DeltaTimeImpact));
        }
        #endregion
    }
}
