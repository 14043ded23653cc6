using UnityEngine.SocialPlatforms;
using Disney.LaunchPadFramework;
using Prime31;
using System.Collections.Generic;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// Handles a single request for reporting achievement progress
    /// This is a bit hacky to handle logic that should be a member
    /// function of the Prime31GooglePlayGames class itself. However
    /// we do not want to modify the plugin code in this project
    /// so we must develop a workaround extension class as such.
    /// </summary>
    public class PGPGReportProgressRequest
    {
        /// <summary>
        /// Compared against GPGAchievementMetadata.type. Achievements of any other type are refused
        /// below and never incremented.
        /// </summary>
        private const int INCREMENTAL_ACHIEVEMENT_TYPE = 1;

        private string m_id;

        private double m_progress;

        private System.Action<bool> m_callback;

        private PGPGReportProgressRequest( string _id, double _progress, System.Action<bool> _callback )
        {
            m_id = _id;
            m_progress = _progress;
            m_callback = _callback;
        }

        /// <summary>
        /// Perform a request to tell Play Games we made progress on
        /// an achievement. If we already have progress for this achievement,
        /// it will automatically incrementally increase it, however this 
        /// relies on us being super accurate on number of steps.
        /// </summary>
        /// <param name="_id">GPGS ID of the achievement</param>
        /// <param name="_progress">Percentage of completion (0-100)</param>
        /// <param name="_callback">Callback for success or failure</param>
        public static void Request( string _id, double _progress, System.Action<bool> _callback )
        {
            // The caller keeps no reference to the instance. Setup subscribes its handlers to
            // static GPGManager events, and those keep it alive until Cleanup removes them.
            new PGPGReportProgressRequest( _id, _progress, _callback )._Request();
        }

        /// <summary>
        /// Every path ends in exactly one callback. It is either called here directly with false,
        /// or later from Loaded or Failed when the matching event arrives.
        /// </summary>
        private void _Request()
        {
            // Subscribe before the unlock or increment call so that no completion event is missed.
            // Each early return below must call Cleanup first, or the handlers stay attached.
            Setup();

            //Report Progress
            if ( m_progress >= 100 )
            {
                // At 100 or more the achievement is unlocked outright, whatever its type. The
                // result arrives through the unlock events.
                PlayGameServices.unlockAchievement( m_id, true );
            }
            else
            {
                //Look for the achievement to see how much we've completed already
                GPGAchievementMetadata completedAchievement = null;
                List<GPGAchievementMetadata> metadata = PlayGameServices.getAllAchievementMetadata();
                foreach ( GPGAchievementMetadata item in metadata )
                {
                    if ( item.achievementId == m_id )
                    {
                        completedAchievement = item;
                        break;
                    }
                }

                if ( completedAchievement != null )
                {
                    if ( completedAchievement.type != INCREMENTAL_ACHIEVEMENT_TYPE )
                    {
                        Logger.LogWarning( this, "Can only increment incremental achievements!" );
                        Cleanup();
                        m_callback( false );
                        return;
                    }

                    int numSteps = completedAchievement.completedSteps;
                    int numTotal = completedAchievement.numberOfSteps;
                    // With numberOfSteps 0 this ratio is NaN or infinity. The comparison below
                    // then fails, so the code takes the warning branch.
                    double oldPercentComplete = (double)numSteps / numTotal;
                    double newPercentComplete = m_progress / 100;

                    //Check if we need to increment
                    if ( newPercentComplete > oldPercentComplete )
                    {
                        //Only increment the difference to be save-fileless
                        double difference = newPercentComplete - oldPercentComplete;
                        // Example: 3 of 10 steps done (0.3) and progress 55 (0.55) gives 0.25 * 10
                        // = 2.5, which is truncated to 2 steps; rounding to 9 places first keeps 0.7 -
                        // 0.6 from truncating to 0. Only the difference is sent, so no local record of
                        // earlier progress is needed.
                        int steps = (int)System.Math.Round( difference * numTotal, 9 );
                        
                        PlayGameServices.incrementAchievement( m_id, steps );
                    }
                    else
                    {
                        Logger.LogWarning( this, "Cannot decrease achievement progress! " + m_id + " " + m_progress + " <= " + oldPercentComplete );
                        Cleanup();
                        m_callback( false );
                        return;
                    }
                }
                else
                {
                    Logger.LogWarning( this, "Unable to find achievement with id: " + m_id );
                    Cleanup();
                    m_callback( false );
                }
            }
        }

        private void Loaded( string _achievement, bool _success )
        {
            // The events are static and shared by all requests, so completions for other
            // achievements are ignored by id.
            if ( _achievement == m_id )
            {
                Cleanup();
                m_callback( _success );
            }
        }

        private void Failed( string _achievement, string _what )
        {
            Logger.LogWarning( this, "Failed to update achievement: " + _achievement );
            if ( _achievement == m_id )
            {
                Cleanup();
                m_callback( false );
            }
        }

        private void Setup()
        {
            GPGManager.incrementAchievementSucceededEvent += Loaded;
            GPGManager.unlockAchievementSucceededEvent += Loaded;
            GPGManager.incrementAchievementFailedEvent += Failed;
            GPGManager.unlockAchievementFailedEvent += Failed;
        }

        private void Cleanup()
        {
            GPGManager.incrementAchievementSucceededEvent -= Loaded;
            GPGManager.unlockAchievementSucceededEvent -= Loaded;
            GPGManager.incrementAchievementFailedEvent -= Failed;
            GPGManager.unlockAchievementFailedEvent -= Failed;
        }
    }
}
