/*
 * Forwards clicks on the required Button to a stored callback, passing this component's Number
 * field as the argument.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace VelreNor.TheGoodDinosaur
{
    [RequireComponent(typeof(Button))]
    public class NumberButton : MonoBehaviour
    {
        public int Number;

        private Action<int> m_callback;

        public void AddListener(Action<int> callback)
        {
            m_callback = callback;
            // The listener reads m_callback at click time, so a later AddListener call redirects
            // earlier listeners too.
            GetComponent<Button>().onClick.AddListener(OnClicked);
        }

        private void OnClicked()
        {
            m_callback(Number);
        }
    }
}
