using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine.SocialPlatforms;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// Implementation of IScore for a Prime31 GPG score
    /// </summary>
    public class PGPGScore : IScore
    {
        /// <summary>
        /// The score is wrapped, not converted. Every getter reads through to it.
        /// </summary>
        private GPGScore m_original;

        public PGPGScore( GPGScore _original )
        {
            m_original = _original;
        }

        /// <summary>
        /// Converts a list of GPGScore from Prime31 to IScore
        /// </summary>
        /// <param name="_scores">Score to convert</param>
        /// <returns>Score converted to IScore</returns>
        public static IScore[] ConvertList( List<GPGScore> _scores )
        {
            // Each output index matches its input index, so the loop direction does not change the
            // order. An empty list gives an empty array.
            IScore[] convert = new IScore[_scores.Count];

            for ( int i = _scores.Count - 1; i >= 0; --i )
            {
                convert[i] = new PGPGScore( _scores[i] );
            }

            return convert;
        }

        /// <summary>
        /// Reporting is not supported on a loaded score
        /// </summary>
        public void ReportScore( Action<bool> callback )
        {
            // A loaded score is read-only here. New scores go through
            // Prime31GooglePlayGames.ReportScore.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The leaderboard ID the score was earned under
        /// </summary>
        public string leaderboardID
        {
            get
            {
                return m_original.leaderboardId;
            }

            set
            {
                // The setters throw because this wrapper only exposes a score that was already
                // loaded.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The score value in long format
        /// </summary>
        public long value
        {
            get
            {
                return m_original.value;
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The date the score was recorded
        /// </summary>
        public DateTime date
        {
            get
            {
                // writeTimestamp is taken directly as DateTime ticks, which are 100-nanosecond
                // units counted from year 1.
                return new DateTime( (long)m_original.writeTimestamp );
            }
        }

        /// <summary>
        /// A formatted score string
        /// </summary>
        public string formattedValue
        {
            get
            {
                return m_original.formattedScore;
            }
        }

        /// <summary>
        /// The user ID who recorded the score
        /// </summary>
        public string userID
        {
            get
            {
                return m_original.playerId;
            }
        }

        /// <summary>
        /// Rank of the score among other leaderboard entries
        /// </summary>
        public int rank
        {
            get
            {
                // IScore.rank is an int, so the rank is cast to int here.
                return (int)m_original.rank;
            }
        }
    }
}
