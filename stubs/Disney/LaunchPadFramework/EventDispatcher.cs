// Stand-in for the framework's event dispatcher: handlers by event type, called highest priority first.
using System;
using System.Collections.Generic;

namespace Disney.LaunchPadFramework
{
    public class EventDispatcher
    {
        public enum Priority
        {
            HIGH,
            DEFAULT,
            LOW
        }

        private class Listener
        {
            public Delegate Handler;
            public Func<object, bool> Call;
            public Priority Priority;
        }

        private readonly Dictionary<Type, List<Listener>> m_listeners = new Dictionary<Type, List<Listener>>();

        /// <summary>
        /// Adds _handler for events of type T, after the handlers of the same or a higher priority.
        /// </summary>
        public void AddListener<T>(Func<T, bool> _handler, Priority _priority = Priority.DEFAULT)
        {
            List<Listener> listeners = GetListeners(typeof(T));
            int index = listeners.FindIndex(l => l.Priority > _priority);
            Listener listener = new Listener { Handler = _handler, Call = e => _handler((T)e), Priority = _priority };
            listeners.Insert(index < 0 ? listeners.Count : index, listener);
        }

        public void RemoveListener<T>(Func<T, bool> _handler)
        {
            List<Listener> listeners = GetListeners(typeof(T));
            int index = listeners.FindIndex(l => l.Handler.Equals(_handler));
            if (index >= 0)
                listeners.RemoveAt(index);
        }

        /// <summary>
        /// Calls the handlers of _evt's type in priority order until one returns true. Handlers added
        /// during the dispatch wait for the next one; handlers removed during it are not called.
        /// </summary>
        public void DispatchEvent<T>(T _evt)
        {
            List<Listener> listeners = GetListeners(_evt.GetType());
            foreach (Listener listener in listeners.ToArray())
            {
                if (listeners.Contains(listener) && listener.Call(_evt))
                    break;
            }
        }

        private List<Listener> GetListeners(Type _eventType)
        {
            List<Listener> listeners;
            if (!m_listeners.TryGetValue(_eventType, out listeners))
            {
                listeners = new List<Listener>();
                m_listeners[_eventType] = listeners;
            }
            return listeners;
        }
    }
}
