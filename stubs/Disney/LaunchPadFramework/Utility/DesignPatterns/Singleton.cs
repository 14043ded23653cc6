// Stand-in for the framework's MonoBehaviour singleton.
using UnityEngine;

namespace Disney.LaunchPadFramework.Utility.DesignPatterns
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T m_instance;

        /// <summary>
        /// The living T (the first one made, as a scene would make it), else a new GameObject with a T.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (m_instance == null)
                    new GameObject(typeof(T).Name).AddComponent<T>();
                return m_instance;
            }
        }

        protected Singleton()
        {
            // The constructor runs in AddComponent, before Awake, so Instance is set for the T's own Awake.
            if (m_instance == null)
                m_instance = this as T;
        }
    }
}
