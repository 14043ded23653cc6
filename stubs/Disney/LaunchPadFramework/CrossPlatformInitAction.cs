// Stand-in for the framework's cross-platform init action: creates a configured system's MonoBehaviour and initialises it.
using System;
using System.Collections;
using System.Collections.Generic;
using Disney.MobileNetwork;
using UnityEngine;

namespace Disney.LaunchPadFramework
{
    public class CrossPlatformInitAction : InitAction
    {
        /// <summary>
        /// Parent of the GameObjects the actions create.
        /// </summary>
        public static Transform DefaultGameObjectParent;

        private string m_system;
        private Action<string, IDictionary<string, object>> m_create;

        /// <param name="_required">Not used by the stand-in.</param>
        public CrossPlatformInitAction(bool _required)
        {
        }

        /// <summary>
        /// When _system is enabled, Perform creates a GameObject with a T under DefaultGameObjectParent and
        /// calls _init with it, the upper-cased target SKU and the system's settings.
        /// </summary>
        protected void SetDefaultType<T>(string _system, Action<T, string, IDictionary<string, object>> _init) where T : MonoBehaviour
        {
            m_system = _system;
            m_create = (sku, settings) =>
            {
                GameObject go = new GameObject(typeof(T).Name);
                go.transform.SetParent(DefaultGameObjectParent);
                _init(go.AddComponent<T>(), sku, settings);
            };
        }

        public override IEnumerator Perform()
        {
            Configurator configurator = Service.Get<Configurator>();
            if (configurator.IsSystemEnabled(m_system))
                m_create(configurator.TargetSku.ToUpper(), configurator.GetDictionaryForSystem(m_system));
            yield break;
        }
    }
}
