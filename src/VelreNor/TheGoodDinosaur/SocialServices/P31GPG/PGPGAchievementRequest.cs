using System;
using Prime31;
using UnityEngine.SocialPlatforms;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// Handles a request for the player's achievements
    /// </summary>
    public class PGPGAchievementRequest
    {
        /// <summary>
        /// Gives the plug-in's achievement metadata as IAchievement
        /// </summary>
        /// <param name="_callback">Callback with the achievements</param>
        public static void Request( Action<IAchievement[]> _callback )
        {
            _callback( PGPGAchievement.ConvertList( PlayGameServices.getAllAchievementMetadata() ) );
        }
    }
}
