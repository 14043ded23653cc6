/*
 * Fades an Image between transparent and opaque black, deactivating the object once a fade-out
 * ends. Show and Hide only set flags, and Update steps alpha by five per second, about 0.2 seconds
 * end to end, stopping at either end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelreNor.TheGoodDinosaur
{
    public class AdOverlay : MonoBehaviour
    {
        public Image FadeImage;

        private bool        m_fadingIn = false;
        private bool        m_update = false;
        private Color       m_color = new Color(0f, 0f, 0f, 0f);

        void Start()
        {
            FadeImage.color = m_color;
        }

        void Update()
        {
            if(m_update)
            {
                if(m_fadingIn)
                {
                    m_color.a += Time.deltaTime * 5f;
                    if(m_color.a >= 1f)
                        m_update = false;
                }
                else
                {
                    m_color.a -= Time.deltaTime * 5f;
                    if(m_color.a <= 0f)
                    {
                        this.gameObject.SetActive(false);
                        m_update = false;
                    }
                }

                FadeImage.color = m_color;
            }
        }

        internal void Hide()
        {
            m_fadingIn = false;
            m_update = true;
        }

        internal void Show()
        {
            this.gameObject.SetActive(true);

            // Resetting to zero alpha makes Show always fade in from transparent, even if a
            // fade-out was in progress.
            FadeImage.color = m_color = new Color(0f, 0f, 0f, 0f);

            m_fadingIn = true;
            m_update = true;
        }
    }
}
