// Stand-in for the sound device: records what plays, whether the run sound stopped and whether all sound is off.
using System.Collections.Generic;
using UnityEngine;

namespace Disney.MobileNetwork
{
    /// <summary>
    /// Records the sound calls on a hidden GameObject, made on first use, so EngineLoop.Reset clears the record.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        private static AudioManager m_instance;
        private List<string>        m_played = new List<string>();
        private bool                m_runStopped;
        private bool                m_allDisabled;

        private static AudioManager Instance
        {
            get
            {
                if(m_instance == null)
                {
                    var go = new GameObject("_AudioManager");
                    DontDestroyOnLoad(go);
                    m_instance = go.AddComponent<AudioManager>();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Every sound played, in order.
        /// </summary>
        public static List<string> Played
        {
            get { return Instance.m_played; }
        }

        /// <summary>
        /// True once the run sound was stopped.
        /// </summary>
        public static bool RunStopped
        {
            get { return Instance.m_runStopped; }
        }

        /// <summary>
        /// True while all sound is forced off.
        /// </summary>
        public static bool AllDisabled
        {
            get { return Instance.m_allDisabled; }
            internal set { Instance.m_allDisabled = value; }
        }

        public static void Play(string _name)
        {
            Instance.m_played.Add(_name);
        }

        public static void StopRun()
        {
            Instance.m_runStopped = true;
        }
    }

    public static class AudioHelper
    {
        /// <summary>
        /// Turns all sound off (true) or back on (false); read it back from AudioManager.AllDisabled.
        /// </summary>
        public static void ForceDisableAll(bool _disable)
        {
            AudioManager.AllDisabled = _disable;
        }
    }
}
