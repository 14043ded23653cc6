// Stand-in for the framework's init action: one step of the game's start-up.
using System.Collections;

namespace Disney.LaunchPadFramework
{
    public abstract class InitAction
    {
        public EventDispatcher EventDispatcher { get; set; }

        /// <summary>
        /// Does the step; run to its end by the InitManager.
        /// </summary>
        public abstract IEnumerator Perform();
    }
}
