// Stand-in for the Google Play Games plug-in: an achievement of the player, as the plug-in reports it.
namespace Prime31
{
    public class GPGAchievementMetadata
    {
        public string achievementId;
        /// <summary>
        /// 1 = incremental (unlocked by steps), else unlocked at once
        /// </summary>
        public int type;
        public int completedSteps;
        public int numberOfSteps;
        public bool unlocked;

        internal GPGAchievementMetadata Copy()
        {
            return (GPGAchievementMetadata)MemberwiseClone();
        }
    }
}
