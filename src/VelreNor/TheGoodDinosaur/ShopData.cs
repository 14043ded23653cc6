using UnityEngine;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// One shop item; its name (e.g. "CharacterArlo") also names its art prefab (Shop/ShopArlo).
    /// </summary>
    public class ShopData : ScriptableObject
    {
        /// <summary>
        /// Localization tag of the item's title.
        /// </summary>
        public string Title;

        /// <summary>
        /// Berries needed to unlock it; 0 is free.
        /// </summary>
        public int Cost;
    }
}
