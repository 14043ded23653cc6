// Stand-in for the Unity engine's UI components (UnityEngine.UI): the state the game reads and writes, with
// Button.onClick.Invoke() as the way a host clicks a button. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> m_listeners = new List<Action>();

            public void AddListener(Action call)
            {
                m_listeners.Add(call);
            }

            /// <summary>
            /// A click: calls every listener in the order added.
            /// </summary>
            public void Invoke()
            {
                foreach (Action listener in m_listeners.ToArray())
                    listener();
            }
        }
    }

    public class Image : Behaviour
    {
        private float m_fillAmount = 1f;

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }

        /// <summary>
        /// There is no scroll inertia here, so there is nothing to stop.
        /// </summary>
        public void StopMovement()
        {
        }
    }
}
