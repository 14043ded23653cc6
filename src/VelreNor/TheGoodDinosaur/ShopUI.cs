/*
 * Drives a horizontally scrolling shop carousel that selects whichever item sits nearest a center
 * marker. Awake loads the item prefab and finds the scroll rect and its Center child. The owning
 * OutOfGameShop calls Initialize, then ClearShop and AddShopItem to rebuild the list.
 * SetLayoutHorizontal then positions the content and enables per-frame tracking. Each Update
 * measures every item's distance to the center and selects the closest. When not dragging, it
 * eases the content back if it has moved past the first or last item. A selection change refreshes
 * the title, play button, unlock panel and berry progress, and clicks are forwarded to the shop.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Disney.MobileNetwork;

namespace VelreNor.TheGoodDinosaur
{
    public class ShopUI : UIBase
    {
        #region Variables

        public UnityEngine.UI.Text TxtTitle;
        public GameObject BtnPlay;
        public GameObject Unlock;
        public UnityEngine.UI.Text TxtUnlockProgress;
        public GameObject ProgressBar;
        public UnityEngine.UI.Image ImgFill;
        public UnityEngine.UI.Text TxtBerryAmount;

        private GameObject m_shopItemPrefab;
        private OutOfGameShop m_shop;
        /// <summary>
        /// Gates the tracking in Update. It stays false until SetLayoutHorizontal has positioned
        /// the content, and ClearShop resets it.
        /// </summary>
        private bool m_shopUIReady;
        /// <summary>
        /// Kept in insertion order. Index 0 and the last entry are treated as the carousel's two
        /// ends.
        /// </summary>
        private List<ShopItem> m_shopItems;
        private UnityEngine.UI.ScrollRect m_scrollRect;
        private RectTransform m_centerPoint;
        /// <summary>
        /// Set by StartDrag and EndDrag. While true, the edge easing in CheckScrollOutOfBounds is
        /// skipped so the content is not moved under the user's drag.
        /// </summary>
        private bool m_dragging;
        private ShopItem m_selectedItem;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Returns the first child of Center, and ClearShop destroys that child's children.
        /// GetChild(0) throws if Center has no children.
        /// </summary>
        public Transform CenterPointZoomer { get { return m_centerPoint.GetChild(0); } }

        #endregion Properties

        #region Methods

        public void Awake()
        {
            m_shopItemPrefab = Resources.Load<GameObject>("Shop/_ShopItem");
            m_shopItems = new List<ShopItem>();
            m_scrollRect = GetComponentInChildren<UnityEngine.UI.ScrollRect>();
            // Center must be a direct child of the scroll rect's transform. Its world x is the
            // reference for every item's distance.
            m_centerPoint = (RectTransform)m_scrollRect.transform.FindChild("Center");

            DebugUtils.Assert(TxtTitle != null, "No title text selected. Update in inspector");
            DebugUtils.Assert(BtnPlay != null, "No play button selected. Update in inspector");
            DebugUtils.Assert(Unlock != null, "No unlock game object selected. Update in inspector");
            DebugUtils.Assert(TxtUnlockProgress != null, "No unlock text selected. Update in inspector");
            DebugUtils.Assert(TxtBerryAmount != null, "No berry amount text selected. Update in inspector");
            DebugUtils.Assert(ProgressBar != null, "No progress bar game object selected. Update in inspector");
            DebugUtils.Assert(ImgFill != null, "No fill image selected. Update in inspector");
        }

        public void Initialize(OutOfGameShop _shop)
        {
            m_shop = _shop;
        }

        public void OnPlayClicked()
        {
            AudioManager.Play("UI/BtnClick");
            // Precondition: an item has been selected, because m_selectedItem is dereferenced
            // here.
            m_shop.OnPlayClicked(m_selectedItem.ShopData);
        }

        public void OnBackClicked()
        {
            AudioManager.Play("UI/BtnClick");
            m_shop.OnBackClicked();
        }

        public void StartDrag()
        {
            m_dragging = true;
        }

        public void EndDrag()
        {
            m_dragging = false;
        }

        /// <summary>
        /// Setting m_shopUIReady last means Update cannot reselect by distance before the content
        /// has been jumped onto the chosen item.
        /// </summary>
        public void SetLayoutHorizontal()
        {
            // At this point the scroll rect is set up so see if we have a selected item
            if (m_selectedItem == null && m_shopItems != null && m_shopItems.Count > 0)
            {
                NewItemSelected(m_shopItems[0]);
            }
            // Jump to the selected item on start up
            JumpToItem(m_selectedItem);
            m_shopUIReady = true;
        }

        private void ScrollToItem(ShopItem _item)
        {
            // Moves a fraction Time.deltaTime*20 of the remaining gap each frame. For example, at
            // 60 fps that is about 0.33, so going from 0 toward -300 lands near -100. Mathf.Lerp
            // clamps the fraction, so below 20 fps it snaps fully.
            float newH = Mathf.Lerp(m_scrollRect.content.anchoredPosition.x, -_item.transform.localPosition.x, Time.deltaTime * 20);
            m_scrollRect.content.anchoredPosition = new Vector2(newH, m_scrollRect.content.anchoredPosition.y);
        }

        private void JumpToItem(ShopItem _item)
        {
            if (_item != null)
            {
                // Negating the item's local x places that item at the content's origin. Unlike
                // ScrollToItem there is no easing, and y is kept.
                m_scrollRect.content.anchoredPosition = new Vector2(-_item.transform.localPosition.x, m_scrollRect.content.anchoredPosition.y);
            }
        }

        private void CheckScrollOutOfBounds()
        {
            if (m_shopItems.Count > 0)
            {
                ShopItem firstItem = m_shopItems[0];
                ShopItem lastItem = m_shopItems[m_shopItems.Count - 1];

                // Only the two ends are checked. Items in between never trigger a correction.
                if (m_selectedItem == firstItem)
                {
                    // Check to see if we need to scroll to first item to stop the boundary showing
                    if (m_scrollRect.content.anchoredPosition.x > -firstItem.transform.localPosition.x)
                    {
                        ScrollToItem(firstItem);
                    }
                }
                else if (m_selectedItem == lastItem)
                {
                    // Check to see if we need to scroll to last item to stop the boundary showing
                    if (m_scrollRect.content.anchoredPosition.x < -lastItem.transform.localPosition.x)
                    {
                        ScrollToItem(lastItem);
                    }
                }
            }
        }

        public void AddShopItem(ShopData _shopData, bool _selected)
        {
            ShopItem item = Instantiate(m_shopItemPrefab).GetComponent<ShopItem>();
            item.transform.SetParent(m_scrollRect.content, false);

            // The item's visual prefab path comes from the data asset's name. For example, a data
            // asset named CharacterRex loads Shop/ShopRex, and null data gives a null prefab.
            GameObject prefab = (_shopData == null) ? null : Resources.Load<GameObject>(_shopData.name.Replace("Character", "Shop/Shop"));

            item.Initialize(this, _shopData, prefab);
            m_shopItems.Add(item);

            // Selecting here makes the item current, so SetLayoutHorizontal keeps it instead of
            // defaulting to the first item.
            if (_selected)
            {
                NewItemSelected(item);
            }
        }

        public void ClearShop()
        {
            // Uses "n0" formatting, so 12345 shows with a group separator and no decimals, for
            // example 12,345 in an English culture.
            TxtBerryAmount.text = ConsumableManager.GetQuantity<int>(ConsumableTypeEnum.BERRY).ToString("n0");
            m_shopItems.Clear();
            // Unity's Destroy is deferred to the end of the frame, so the old children remain in
            // the hierarchy until then.
            DestroyChildren(m_scrollRect.content);
            DestroyChildren(CenterPointZoomer);
            m_selectedItem = null;
            m_shopUIReady = false;
            m_scrollRect.StopMovement();
        }

        private void DestroyChildren(Transform _transform)
        {
            foreach (Transform childTransform in _transform)
            {
                Destroy(childTransform.gameObject);
            }
        }

        private void UpdateDistance()
        {
            // Loop through the shop items and update their distance from the center
            foreach (var shopItem in m_shopItems)
            {
                // Compares world-space x only, so vertical offsets do not affect which item counts
                // as closest.
                shopItem.DistanceFromCenter = Mathf.Abs(m_centerPoint.transform.position.x - shopItem.transform.position.x);
            }
        }

        private void UpdateSelected()
        {
            ShopItem closestItem = FindClosestItem();

            // With no items FindClosestItem returns null, and the current selection is left
            // untouched.
            if (closestItem != null)
            {
                // First clear the previously selected one
                if (m_selectedItem != null && m_selectedItem != closestItem)
                {
                    m_selectedItem.Selected = false;
                }
                // Update the new selection
                if (m_selectedItem != closestItem)
                {
                    NewItemSelected(closestItem);
                }
            }
        }

        private void NewItemSelected(ShopItem _shopItem)
        {
            m_selectedItem = _shopItem;
            m_selectedItem.Selected = true;
            UpdateForSelectedItem();
        }

        private void UpdateForSelectedItem()
        {
            ShopData shopData = m_selectedItem.ShopData;

            if (Service.IsSet<LocalizationManager>())
            {
                TxtTitle.text = Service.Get<LocalizationManager>().GetString(shopData.Title);
            }
            else
            {
                TxtTitle.text = shopData.Title;
            }

            bool isLocked = m_shop.IsItemLocked(shopData);
            // When endless is not unlocked, the play button and progress bar are hidden and the
            // Unlock object is shown, whatever the item's own lock state.
            bool hideEndless = !Service.Get<StoryModeManager>().EndlessLevelUnlocked();

            BtnPlay.SetActive(!isLocked && !hideEndless);
            Unlock.gameObject.SetActive(hideEndless);

            TxtUnlockProgress.text = string.Format("{0}/{1}", ConsumableManager.GetQuantity<int>(ConsumableTypeEnum.BERRY), shopData.Cost);

            ProgressBar.SetActive(isLocked && !hideEndless);
            // This guard avoids dividing by zero, and a zero-cost item keeps the previous fill.
            // For example, 30 berries against a cost of 120 gives 0.25.
            if (shopData.Cost > 0)
            {
                ImgFill.fillAmount = (float)ConsumableManager.GetQuantity<int>(ConsumableTypeEnum.BERRY) / shopData.Cost;
            }

            // Hide the text underneath the cost if the item is unlocked
            TxtUnlockProgress.transform.parent.gameObject.SetActive(isLocked);
        }

        private ShopItem FindClosestItem()
        {
            ShopItem closestItem = null;

            foreach (var shopItem in m_shopItems)
            {
                // Strict less-than keeps the earlier item when two distances tie.
                if (closestItem == null || shopItem.DistanceFromCenter < closestItem.DistanceFromCenter)
                {
                    closestItem = shopItem;
                }
            }
            return closestItem;
        }

        override protected void Update()
        {
            if (m_shopUIReady)
            {
                // Distances must be refreshed before UpdateSelected, because selection reads them
                // to pick the closest item.
                UpdateDistance();
                UpdateSelected();
                if (!m_dragging)
                {
                    CheckScrollOutOfBounds();
                }
            }

            base.Update();
        }

        public void OnItemUnlocked()
        {
            // Re-runs the lock check and berry texts for the current selection so the panel
            // reflects the unlock.
            UpdateForSelectedItem();
        }

        override protected void OnDeviceBackButtonPressed()
        {
            // The device back button goes through the same path as the on-screen button, click
            // sound included.
            OnBackClicked();
        }

        #endregion Methods
    }
}
