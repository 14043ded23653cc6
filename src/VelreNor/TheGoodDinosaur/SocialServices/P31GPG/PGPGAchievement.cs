using System.Collections.Generic;
using Prime31;
using UnityEngine.SocialPlatforms;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// Implementation of IAchievement for a Prime31 GPG achievement's metadata
    /// </summary>
    public class PGPGAchievement : IAchievement
    {
        /// <summary>
        /// The metadata is wrapped, not converted. Every getter reads through to it.
        /// </summary>
        private GPGAchievementMetadata m_original;

        public PGPGAchievement( GPGAchievementMetadata _original )
        {
            m_original = _original;
        }

        /// <summary>
        /// Converts a list of GPGAchievementMetadata from Prime31 to IAchievement
        /// </summary>
        /// <param name="_achievements">Achievements to convert</param>
        /// <returns>Achievements converted to IAchievement</returns>
        public static IAchievement[] ConvertList( List<GPGAchievementMetadata> _achievements )
        {
            IAchievement[] convert = new IAchievement[_achievements.Count];

            for ( int i = 0; i < _achievements.Count; ++i )
            {
                convert[i] = new PGPGAchievement( _achievements[i] );
            }

            return convert;
        }

        /// <summary>
        /// The achievement's GPGS ID
        /// </summary>
        public string id
        {
            get
            {
                return m_original.achievementId;
            }
        }

        /// <summary>
        /// 100 once unlocked, else the share of steps completed (0 for an achievement without
        /// steps)
        /// </summary>
        public double percentCompleted
        {
            get
            {
                if ( m_original.unlocked )
                {
                    return 100;
                }

                return m_original.numberOfSteps > 0 ? 100.0 * m_original.completedSteps / m_original.numberOfSteps : 0;
            }
        }
    }
}
