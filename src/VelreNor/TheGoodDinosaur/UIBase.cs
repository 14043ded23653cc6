/*
 * Base behaviour that opens the quit dialog on Escape and can lock its child Selectables around an
 * event dispatch. Disable records each control's interactable flag before turning it off, and
 * RestoreState writes those flags back and empties the record. FireTransition calls Disable by
 * default, then dispatches a new event of the given type through the EventDispatcher service.
 */
using Disney.MobileNetwork;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.Utility.DesignPatterns;

namespace VelreNor.TheGoodDinosaur
{
    public class UIBase : MonoBehaviour
    {
        private Dictionary<Selectable, bool> m_oldStates = new Dictionary<Selectable, bool>();
        /// <summary>
        /// Makes RestoreState do nothing unless Disable has run since the last restore.
        /// </summary>
        private bool m_isDisabled = false;

        protected virtual void Update()
        {
            // Escape is read on key release and ignored while DialogManager reports a dialog
            // shown, so the quit dialog is not requested again on top of it.
            if (Input.GetKeyUp( KeyCode.Escape) && Singleton<DialogManager>.Instance.DialogShown == false)
            {
                OnDeviceBackButtonPressed();
            }
        }
        public void Disable()
        {
            Selectable[] selectables = GetComponentsInChildren<Selectable>();
            foreach (Selectable selectable in selectables)
            {
                // Only the first Disable records the old state, so calling it twice still lets
                // RestoreState unlock those controls.
                if (!m_oldStates.ContainsKey(selectable))
                    m_oldStates[selectable] = selectable.interactable;
                selectable.interactable = false;
            }

            m_isDisabled = true;
        }

        public void RestoreState()
        {
            if (m_isDisabled)
            {
                foreach (Selectable s in m_oldStates.Keys)
                {
                    s.interactable = m_oldStates[s];
                }

                // Clearing lets the next Disable record fresh states; controls added after Disable
                // are not in the map and keep their current flag.
                m_oldStates.Clear();
                m_isDisabled = false;
            }
        }

        public void FireTransition<T>(bool _disable = true) where T : BaseEvent, new()
        {
            if(_disable == true)
            {
                Disable();
            }

            Service.Get<EventDispatcher>().DispatchEvent(new T());
        }

        /// <summary>
        /// Subclasses can override this to replace the quit dialog.
        /// </summary>
        protected virtual void OnDeviceBackButtonPressed()
        {
            DialogConfig config = VelreNor.TheGoodDinosaur.DialogManager.QuitDialogConfig();
            Singleton<DialogManager>.Instance.DisplayDialog(config);
        }
    }
}
