using UnityEngine;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// One item in the shop's scroll list, holding its data and its art.
    /// </summary>
    public class ShopItem : MonoBehaviour
    {
        private ShopUI m_ui;
        private ShopData m_shopData;
        private GameObject m_art;

        public ShopData ShopData { get { return m_shopData; } }

        public float DistanceFromCenter { get; set; }

        /// <summary>
        /// The selected item's art shows under the shop's center zoomer; unselected, it goes back
        /// under the item.
        /// </summary>
        public bool Selected
        {
            set
            {
                if (m_art != null)
                {
                    m_art.transform.SetParent(value ? m_ui.CenterPointZoomer : transform, false);
                }
            }
        }

        public void Initialize(ShopUI _ui, ShopData _shopData, GameObject _artPrefab)
        {
            m_ui = _ui;
            m_shopData = _shopData;
            if (_artPrefab != null)
            {
                m_art = Instantiate(_artPrefab);
                m_art.transform.SetParent(transform, false);
            }
        }
    }
}
