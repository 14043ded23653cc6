/*
 * Maps the game's achievement and leaderboard enums to the string IDs that the social platform
 * expects. Each achievement has one ID per platform, and GetAchievementID picks the column for the
 * compiled-in platform. It logs a warning and returns an empty string when the enum is unmapped or
 * the platform has no ID. Leaderboards are resolved by a switch rather than a table.
 */
using System;
using System.Collections.Generic;
using Disney.LaunchPadFramework;

namespace VelreNor.TheGoodDinosaur.SocialServices
{
	public class SocialEnums
	{
        /// <summary>
        /// id,x,y is mapping for IDS to number (doesn't do anything, but symmetrical)
        /// </summary>
        private enum PlatformIndex
        {
            /// <summary>
            /// Each value doubles as an index into the ID arrays below, so iOS, Google and Amazon
            /// must stay at 0, 1 and 2 to match the column order; Invalid has no column.
            /// </summary>
            Invalid = -1,

            iOS = 0,

            Google = 1,

            Amazon = 2
        }

        /*
		 * Unity does this hacky workaround where it assigns us achievements under
		 * achievementID that doesn't exist on the platform
		 */
        private const PlatformIndex CurrentPlatform = PlatformIndex.Google;
        
        /// <summary>
        /// Every array holds three IDs in PlatformIndex order, and an empty string marks an
        /// achievement with no ID on that platform. With CurrentPlatform set to Google, only the
        /// second entry of each array is read, so a new achievement needs a non-empty second entry
        /// to resolve here.
        /// </summary>
        private static Dictionary<EAchievement, string[]> ACHIEVEMENT_IDS = new Dictionary<EAchievement, string[]>()
        {
            { EAchievement.STORY_COMPLETE, new string[] { "disney.dinostampede.achievementone", "CgkI1LXM9qEHEAIQAA" , string.Empty } },
            { EAchievement.STORY_ALL_STARS, new string[] { "disney.dinostampede.completestorymode3", "CgkI1LXM9qEHEAIQAg" , string.Empty } },
            { EAchievement.PLAY_ENDLESS, new string[] { "disney.dinostampede.endlessmode", "CgkI1LXM9qEHEAIQAw" , string.Empty } },
            { EAchievement.UNLOCK_ALL_CHARACTERS, new string[] { "disney.dinostampede.allcharacters", "CgkI1LXM9qEHEAIQBA" , string.Empty } },
            { EAchievement.ENDLESS_SCORE_100, new string[] { "disney.dinostampede.endlessmode100steps", "CgkI1LXM9qEHEAIQBQ" , string.Empty } },
            { EAchievement.ENDLESS_SCORE_250, new string[] { "disney.dinostampede.endlessmode250steps", "CgkI1LXM9qEHEAIQBg" , string.Empty } },
            { EAchievement.BERRY_BONANZA, new string[] { "disney.dinostampede.berrybonanza", "CgkI1LXM9qEHEAIQFQ" , string.Empty } },
            { EAchievement.BERRY_COUNT_100, new string[] { "disney.dinostampede.100berries", "CgkI1LXM9qEHEAIQBw" , string.Empty } },
            { EAchievement.BERRY_COUNT_500, new string[] { "disney.dinostampede.500berries", "CgkI1LXM9qEHEAIQCA" , string.Empty } },
            { EAchievement.BERRY_COUNT_1000, new string[] { "disney.dinostampede.1000berries", "CgkI1LXM9qEHEAIQCQ" , string.Empty } },
            { EAchievement.UNLOCK_A_CHARACTER, new string[] { "disney.dinostampede.unlockacharacter", "CgkI1LXM9qEHEAIQCg" , string.Empty } },
            { EAchievement.DAILY_PRIZE_3, new string[] { "disney.dinostampede.dailyprizesx3", "CgkI1LXM9qEHEAIQCw" , string.Empty } },
            { EAchievement.DAILY_PRIZE_7, new string[] { "disney.dinostampede.dailyprizesx7", "CgkI1LXM9qEHEAIQDQ" , string.Empty } },
            { EAchievement.TOTAL_STEPS_500, new string[] { "disney.dinostampede.endlessmode500steps", "CgkI1LXM9qEHEAIQDg" , string.Empty } },
            { EAchievement.TOTAL_STEPS_1000, new string[] { "disney.dinostampede.endlessmode1000steps", "CgkI1LXM9qEHEAIQDw" , string.Empty } },
            { EAchievement.TOTAL_STEPS_5000, new string[] { "disney.dinostampede.endlessmode5000steps", "CgkI1LXM9qEHEAIQEA" , string.Empty } },
            { EAchievement.TOTAL_STEPS_10000, new string[] { "disney.dinostampede.endlessmode10000steps", "CgkI1LXM9qEHEAIQEQ" , string.Empty } },
            { EAchievement.TOTAL_STEPS_25000, new string[] { "disney.dinostampede.5000stepsendless", "CgkI1LXM9qEHEAIQFw" , string.Empty } },
            { EAchievement.TOTAL_STEPS_50000, new string[] { "disney.dinostampede.50000stepsendless", "CgkI1LXM9qEHEAIQGA" , string.Empty } },
            { EAchievement.CONTINUE_AD, new string[] { "disney.dinostampede.trailer", "CgkI1LXM9qEHEAIQEw", "disney_dinostampede_trailer" } },
            { EAchievement.ARLO_1000_STEPS, new string[] { "disney.dinostampede.1000stepsarlo", "CgkI1LXM9qEHEAIQGQ", string.Empty } },
            { EAchievement.SPOT_1000_STEPS, new string[] { "disney.dinostampede.1000stepsspot", "CgkI1LXM9qEHEAIQGg", string.Empty } },
            { EAchievement.BABY_ARLO_1000_STEPS, new string[] { "disney.dinostampede.1000stepsbabyarlo", "CgkI1LXM9qEHEAIQGw", string.Empty } },
            { EAchievement.BUTCH_1000_STEPS, new string[] { "disney.dinostampede.1000stepsbutch", "CgkI1LXM9qEHEAIQHA", string.Empty } },
            { EAchievement.RAMSEY_1000_STEPS, new string[] { "disney.dinostampede.1000stepsramsey", "CgkI1LXM9qEHEAIQHQ", string.Empty } },
            { EAchievement.NASH_1000_STEPS, new string[] { "disney.dinostampede.1000stepsnash", "CgkI1LXM9qEHEAIQHg", string.Empty } },
            { EAchievement.WOODBUSH_1000_STEPS, new string[] { "disney.dinostampede.1000stepsforest", "CgkI1LXM9qEHEAIQHw", string.Empty } },
            { EAchievement.CHICKEN_1000_STEPS, new string[] { "disney.dinostampede.1000stepschicken", "CgkI1LXM9qEHEAIQIA", string.Empty } },
            { EAchievement.DEBBIE_1000_STEPS, new string[] { "disney.dinostampede.1000stepsdebbie", "CgkI1LXM9qEHEAIQIQ", string.Empty } },
            { EAchievement.GOPHER_1000_STEPS, new string[] { "disney.dinostampede.1000stepsgopher", "CgkI1LXM9qEHEAIQIg", string.Empty } },
            { EAchievement.FOX_1000_STEPS, new string[] { "disney.dinostampede.1000stepsfox", "CgkI1LXM9qEHEAIQIw", string.Empty } },
        };
        
        /// <summary>
        /// This is the only leaderboard ID known here, and it is returned for ELeaderboard.ENDLESS.
        /// </summary>
        private const string ENDLESS_LEADERBOARD_ID = "CgkI1LXM9qEHEAIQAQ";

        /// <summary>
        /// Returns the platform ID for a leaderboard, or an empty string when none is mapped;
        /// SocialGameServicesManager passes the result straight on as the board ID for loading,
        /// showing and submitting.
        /// </summary>
        public static string GetLeaderboardID( ELeaderboard leaderboard )
        {
            string outStr = string.Empty;
            // Only ENDLESS has a case, so any other leaderboard value falls through and returns an
            // empty string, and unlike GetAchievementID no warning is logged.
            switch ( leaderboard )
            {
                case ELeaderboard.ENDLESS:
                {
                    outStr = ENDLESS_LEADERBOARD_ID;
                    break;
                }
            }

            return outStr;
        }

        public static string GetAchievementID( EAchievement achievement )
        {
            string outStr = string.Empty;

            // A missing key is logged but does not return early, so it reaches the empty check
            // below and is logged a second time as invalid for this platform.
            if ( !ACHIEVEMENT_IDS.ContainsKey( achievement ) )
            {
                Logger.LogWarning( achievement, "Achievement from Enum doesn't exist: " + achievement );
            }
            else
            {
                // The platform enum is cast to the column index; for example, STORY_COMPLETE under
                // Google reads index 1, the second string in its array.
                outStr = ACHIEVEMENT_IDS[achievement][(int)CurrentPlatform];
            }

            // Catches both unmapped enums and entries that are empty or null for this platform.
            if ( string.IsNullOrEmpty( outStr ) )
            {
                Logger.LogWarning( achievement, "Invalid Achievement ID for this platform: " + achievement );
                // Turns a null entry into an empty string, so callers only need to test for empty.
                outStr = string.Empty;
            }

            return outStr;
        }
	}
}
