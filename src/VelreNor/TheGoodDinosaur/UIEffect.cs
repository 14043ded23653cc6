/*
 * Switches its game object on or off through EffectUpdate, and exposes a serialized
 * ScreenEffectEnum ID read-only.
 */
using UnityEngine;

namespace VelreNor.TheGoodDinosaur
{
    public class UIEffect : MonoBehaviour
    {
        [SerializeField]
        private ScreenEffectEnum m_screenEffectID;

        public ScreenEffectEnum ScreenEffectID{get{return m_screenEffectID;} }

        public void EffectUpdate(bool _show)
        {
            if (_show == true)
            {
                Start();
            }
            else
            {
                Stop();
            }
        }

        /// <summary>
        /// Also a Unity message, so it runs once when the component first starts and activates the
        /// object then too.
        /// </summary>
        void Start()
        {
            gameObject.SetActive(true);
        }

        protected virtual void Stop()
        {
            gameObject.SetActive(false);
        }
    }
}
