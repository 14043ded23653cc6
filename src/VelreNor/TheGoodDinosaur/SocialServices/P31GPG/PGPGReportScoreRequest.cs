using UnityEngine.SocialPlatforms;
using Disney.LaunchPadFramework;
using Prime31;
using System.Collections.Generic;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// Handles the request for reporting a score with a particular
    /// ID to Play Games.
    /// This is a bit hacky to handle logic that should be a member
    /// function of the Prime31GooglePlayGames class itself. However
    /// we do not want to modify the plugin code in this project
    /// so we must develop a workaround extension class as such.
    /// </summary>
    public class PGPGReportScoreRequest
    {
        private string m_id;

        private long m_score;

        private System.Action<bool> m_callback;

        /// <summary>
        /// Takes the score first and the id second, matching the order of Request.
        /// </summary>
        private PGPGReportScoreRequest( long _score, string _id, System.Action<bool> _callback )
        {
            m_id = _id;
            m_score = _score;
            m_callback = _callback;
        }

        /// <summary>
        /// Performs a user server request to report a score completed
        /// </summary>
        /// <param name="_score">Score to report</param>
        /// <param name="_id">Leaderboard ID to report to</param>
        /// <param name="_callback">Callback for success or failure</param>
        public static void Request( long _score, string _id, System.Action<bool> _callback )
        {
            // No reference is kept. The static event subscription keeps the instance alive until
            // Cleanup.
            new PGPGReportScoreRequest( _score, _id, _callback )._Request();
        }

        private void _Request()
        {
            // Subscribe before submitting so the completion event is not missed.
            Setup();
            
            //Report Score
            PlayGameServices.submitScore( m_id, m_score, string.Empty );
        }

        private void Loaded( string _id, Dictionary<string, object> _what )
        {
            // All pending score requests receive the shared events, so only a matching leaderboard
            // id completes this one. Cleanup runs before the callback so a callback that submits
            // again does not reach this request.
            if ( _id == m_id )
            {
                Cleanup();
                m_callback( true );
            }
        }

        private void Failed( string _id, string _what )
        {
            if ( _id == m_id )
            {
                Cleanup();
                m_callback( false );
            }
        }

        private void Setup()
        {
            GPGManager.submitScoreSucceededEvent += Loaded;
            GPGManager.submitScoreFailedEvent += Failed;
        }

        private void Cleanup()
        {
            GPGManager.submitScoreSucceededEvent -= Loaded;
            GPGManager.submitScoreFailedEvent -= Failed;
        }
    }
}
