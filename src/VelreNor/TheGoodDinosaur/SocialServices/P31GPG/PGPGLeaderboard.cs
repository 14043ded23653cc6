using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine.SocialPlatforms;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// ILeaderboard whose scores are loaded through the plug-in and wrapped as PGPGScore
    /// </summary>
    public class PGPGLeaderboard : ILeaderboard
    {
        private IScore[] m_scores = new IScore[0];

        private bool m_loading;

        private Action<bool> m_callback;

        public string id { get; set; }

        /// <summary>
        /// Ranks to load: from is the first rank (1 is the top), count how many. Ranks 1 to 10
        /// unless set.
        /// </summary>
        public Range range { get; set; } = new Range( 1, 10 );

        public UserScope userScope { get; set; }

        public TimeScope timeScope { get; set; }

        /// <summary>
        /// The scores of the last successful load
        /// </summary>
        public IScore[] scores
        {
            get
            {
                return m_scores;
            }
        }

        /// <summary>
        /// TRUE from LoadScores until the plug-in answers
        /// </summary>
        public bool loading
        {
            get
            {
                return m_loading;
            }
        }

        /// <summary>
        /// Loads the scores of the ranks in range
        /// </summary>
        /// <param name="_callback">Callback for success or failure</param>
        public void LoadScores( Action<bool> _callback )
        {
            // Subscribe before loading so that no answer is missed.
            m_callback = _callback;
            m_loading = true;
            GPGManager.loadScoresSucceededEvent += Loaded;
            GPGManager.loadScoresFailedEvent += Failed;
            PlayGameServices.loadScoresForLeaderboard( id, range.from, range.count );
        }

        private void Loaded( string _id, List<GPGScore> _scores )
        {
            // The events are shared by all boards, so answers for other boards are ignored.
            if ( _id == id )
            {
                m_scores = PGPGScore.ConvertList( _scores );
                Done( true );
            }
        }

        private void Failed( string _id, string _error )
        {
            if ( _id == id )
            {
                Done( false );
            }
        }

        private void Done( bool _success )
        {
            GPGManager.loadScoresSucceededEvent -= Loaded;
            GPGManager.loadScoresFailedEvent -= Failed;
            m_loading = false;
            m_callback( _success );
        }
    }
}
