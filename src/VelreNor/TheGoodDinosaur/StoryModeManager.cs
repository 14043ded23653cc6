using Disney.MobileNetwork;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Story mode progress: the time left on the last run and whether endless mode is unlocked.
    /// </summary>
    public class StoryModeManager
    {
        /// <summary>
        /// Holds 1 in encrypted prefs once the story has unlocked endless mode.
        /// </summary>
        public const string PREFS_ENDLESS_UNLOCKED_KEY = "velrenor.gooddino.endlessunlocked";

        public float LastTime { get; set; }

        public bool EndlessLevelUnlocked()
        {
            return EncryptedPlayerPrefs.GetInt(PREFS_ENDLESS_UNLOCKED_KEY, 0) != 0;
        }
    }
}
