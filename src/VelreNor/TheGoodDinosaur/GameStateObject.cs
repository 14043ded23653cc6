using UnityEngine;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Base of the objects that the GameStateObjectManager pauses, resumes and rescales while
    /// they are enabled.
    /// </summary>
    public abstract class GameStateObject : MonoBehaviour
    {
        /// <summary>
        /// Which speed scale applies to this object
        /// </summary>
        public DeltaTimeImpact DeltaTimeImpact;

        public virtual void OnEnable()
        {
            GameStateObjectManager.AddGameStateObject(this);
        }

        public virtual void OnDisable()
        {
            GameStateObjectManager.RemoveGameStateObject(this);
        }

        public virtual void Initialize(bool waitForEndOfFrame = false)
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnUnpause()
        {
        }

        public virtual void OnSpeedScaleChanged(float _newSpeedScale)
        {
        }
    }
}
