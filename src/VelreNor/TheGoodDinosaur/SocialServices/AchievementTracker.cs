using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace VelreNor.TheGoodDinosaur.SocialServices
{
    /// <summary>
    /// Keeps the player's achievements as loaded at sign-in and submits them again when the
    /// application resumes.
    /// </summary>
    public class AchievementTracker
    {
        /// <summary>
        /// The achievements as the last load gave them. Empty until Initialize has loaded them.
        /// </summary>
        private IAchievement[] m_achievements = new IAchievement[0];

        /// <summary>
        /// Loads the player's achievements through Social into the cache
        /// </summary>
        public void Initialize()
        {
            Social.LoadAchievements( ( _achievements ) =>
            {
                m_achievements = _achievements;
            } );
        }

        /// <summary>
        /// Submits each cached achievement's progress through Social
        /// </summary>
        public void OnApplicationResume()
        {
            foreach ( IAchievement achievement in m_achievements )
            {
                // The request logs its own refusals, so the result needs no handling here.
                Social.ReportProgress( achievement.id, achievement.percentCompleted, ( _success ) => { } );
            }
        }
    }
}
