/*
 * Names the game's achievements by goal: story completion, endless play and scores, berry counts,
 * unlocks, daily prizes, total steps, a continue ad and 1000 steps with each character.
 * AchievementTracker works by the service ids of loaded achievements, not by these names.
 */
namespace VelreNor.TheGoodDinosaur.SocialServices
{
    /// <summary>
    /// The game's achievements. SocialEnums maps each one to its service ID.
    /// </summary>
    public enum EAchievement
    {
        STORY_COMPLETE,
        STORY_ALL_STARS,
        PLAY_ENDLESS,
        UNLOCK_ALL_CHARACTERS,
        ENDLESS_SCORE_100,
        ENDLESS_SCORE_250,
        BERRY_BONANZA,
        BERRY_COUNT_100,
        BERRY_COUNT_500,
        BERRY_COUNT_1000,
        UNLOCK_A_CHARACTER,
        DAILY_PRIZE_3,
        DAILY_PRIZE_7,
        /// <summary>
        /// The total step goals rise from 500 to 50000 over six members.
        /// </summary>
        TOTAL_STEPS_500,
        TOTAL_STEPS_1000,
        TOTAL_STEPS_5000,
        TOTAL_STEPS_10000,
        TOTAL_STEPS_25000,
        TOTAL_STEPS_50000,
        CONTINUE_AD,
        ARLO_1000_STEPS,
        SPOT_1000_STEPS,
        BABY_ARLO_1000_STEPS,
        BUTCH_1000_STEPS,
        RAMSEY_1000_STEPS,
        NASH_1000_STEPS,
        WOODBUSH_1000_STEPS,
        CHICKEN_1000_STEPS,
        DEBBIE_1000_STEPS,
        GOPHER_1000_STEPS,
        FOX_1000_STEPS
    }
}
