using System;
using Disney.MobileNetwork;

namespace VelreNor.TheGoodDinosaur
{
    public static class ConsumableManager
    {
        /// <summary>
        /// Followed by the ConsumableTypeEnum name, e.g. "...consumable.BERRY", holds the saved amount.
        /// </summary>
        public const string PREFS_QUANTITY_KEY = "velrenor.gooddino.consumable.";

        public static T GetQuantity<T>(ConsumableTypeEnum _type)
        {
            return (T)Convert.ChangeType(EncryptedPlayerPrefs.GetInt(PREFS_QUANTITY_KEY + _type, 0), typeof(T));
        }
    }
}
