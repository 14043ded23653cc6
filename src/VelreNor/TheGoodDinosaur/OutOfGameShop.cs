using UnityEngine;
using Disney.MobileNetwork;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// The shop outside a run: hands itself to its screen, knows what is unlocked, and leaves the
    /// screen on back, or on play with the chosen item for an endless run.
    /// </summary>
    public class OutOfGameShop : MonoBehaviour
    {
        /// <summary>
        /// Followed by the ShopData name, holds 1 in encrypted prefs once that item is unlocked.
        /// </summary>
        public const string PREFS_UNLOCKED_KEY = "velrenor.gooddino.shopunlocked.";

        public ShopUI ShopUI;

        private ShopData m_chosenItem;

        public ShopData ChosenItem { get { return m_chosenItem; } }

        void Start()
        {
            ShopUI.Initialize(this);
        }

        public bool IsItemLocked(ShopData _shopData)
        {
            return _shopData.Cost > 0 && EncryptedPlayerPrefs.GetInt(PREFS_UNLOCKED_KEY + _shopData.name, 0) == 0;
        }

        /// <summary>
        /// Play shows only once endless is unlocked, so the chosen item plays an endless run.
        /// </summary>
        public void OnPlayClicked(ShopData _shopData)
        {
            m_chosenItem = _shopData;
            GameController.LevelGenerator = LevelGeneratorEnum.ENDLESS;
            OnBackClicked();
        }

        public void OnBackClicked()
        {
            ShopUI.gameObject.SetActive(false);
        }
    }
}
