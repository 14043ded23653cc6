// Stand-in for the framework's init manager: runs the init actions in order, then sends InitCompleteEvent.
using System.Collections.Generic;
using Disney.LaunchPadFramework.Utility;

namespace Disney.LaunchPadFramework
{
    public class InitManager
    {
        private readonly List<InitAction> m_initActions = new List<InitAction>();

        public EventDispatcher EventDispatcher { get; private set; }

        public InitManager(EventDispatcher _eventDispatcher)
        {
            EventDispatcher = _eventDispatcher;
        }

        public void AddInitAction(InitAction _initAction)
        {
            _initAction.EventDispatcher = EventDispatcher;
            m_initActions.Add(_initAction);
        }

        /// <summary>
        /// Runs each action to its end in the order added, then dispatches InitCompleteEvent.
        /// </summary>
        /// <param name="_interactive">Not used by the stand-in.</param>
        public void Process(bool _interactive)
        {
            foreach (InitAction initAction in m_initActions)
            {
                Logger.LogInfo(this, "Running init action " + initAction.GetType().Name);
                CoroutineHelper.RunCoroutineToCompletion(initAction.Perform());
            }
            EventDispatcher.DispatchEvent(new InitCompleteEvent());
        }
    }
}
