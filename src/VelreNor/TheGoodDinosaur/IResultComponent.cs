using UnityEngine;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// A part of the results screen that decides whether it shows and redraws itself.
    /// </summary>
    public abstract class IResultComponent : MonoBehaviour
    {
        public abstract void UpdateVisibility();

        public abstract void Refresh();
    }
}
