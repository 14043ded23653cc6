// Helper of the framework stand-in (no framework counterpart): keeps the services and the player prefs on a
// hidden GameObject, so that EngineLoop.Reset clears them as a fresh start of the game would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Disney.MobileNetwork
{
    internal class StandInState : MonoBehaviour
    {
        private static StandInState m_instance;

        public readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();
        public readonly Dictionary<string, int> Prefs = new Dictionary<string, int>();

        /// <summary>
        /// The living state, made anew once the last one was destroyed.
        /// </summary>
        public static StandInState Instance
        {
            get
            {
                if (m_instance == null)
                {
                    GameObject go = new GameObject("_FrameworkState");
                    DontDestroyOnLoad(go);
                    m_instance = go.AddComponent<StandInState>();
                }
                return m_instance;
            }
        }
    }
}
