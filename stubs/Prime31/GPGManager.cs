// Stand-in for the Google Play Games plug-in: its events, and the in-memory service's state on a hidden GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    /// <summary>
    /// Raises the plug-in's answers as events. Its one instance lives on a hidden GameObject and
    /// holds the service's state, so EngineLoop.Reset clears that state.
    /// </summary>
    public class GPGManager : MonoBehaviour
    {
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<string> authenticationFailedEvent;
        public static event Action<string, bool> unlockAchievementSucceededEvent;
        public static event Action<string, string> unlockAchievementFailedEvent;
        public static event Action<string, bool> incrementAchievementSucceededEvent;
        public static event Action<string, string> incrementAchievementFailedEvent;
        public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
        public static event Action<string, string> submitScoreFailedEvent;
        public static event Action<string, List<GPGScore>> loadScoresSucceededEvent;
        public static event Action<string, string> loadScoresFailedEvent;
        public static event Action<GPGPlayerInfo, string> loadPlayerCompletedEvent;
        public static event Action<string, string> loadPlayerFailedEvent;

        private static GPGManager m_instance;

        internal bool m_signedIn;
        internal bool m_refuseSignIn;
        internal List<GPGAchievementMetadata> m_achievements = new List<GPGAchievementMetadata>();
        /// <summary>
        /// Leaderboard ID -> player ID -> that player's best score
        /// </summary>
        internal Dictionary<string, Dictionary<string, GPGScore>> m_scores = new Dictionary<string, Dictionary<string, GPGScore>>();
        internal Dictionary<string, GPGPlayerInfo> m_players = new Dictionary<string, GPGPlayerInfo>();
        internal bool m_achievementsShown;
        internal string m_leaderboardShown;

        /// <summary>
        /// The state's holder, made again once EngineLoop.Reset has destroyed it
        /// </summary>
        internal static GPGManager Instance
        {
            get
            {
                if ( m_instance == null )
                {
                    m_instance = new GameObject( "GPGManager" ).AddComponent<GPGManager>();
                    m_instance.m_players[PlayGameServices.LOCAL_PLAYER_ID] = new GPGPlayerInfo { playerId = PlayGameServices.LOCAL_PLAYER_ID, name = "Local Player" };
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Each answer below raises its succeeded event when _error is null, else its failed one.
        /// </summary>
        internal static void SignedIn( string _error )
        {
            if ( _error == null )
            {
                authenticationSucceededEvent?.Invoke( PlayGameServices.LOCAL_PLAYER_ID );
            }
            else
            {
                authenticationFailedEvent?.Invoke( _error );
            }
        }

        internal static void AchievementUpdated( bool _increment, string _id, string _error )
        {
            if ( _error == null )
            {
                ( _increment ? incrementAchievementSucceededEvent : unlockAchievementSucceededEvent )?.Invoke( _id, true );
            }
            else
            {
                ( _increment ? incrementAchievementFailedEvent : unlockAchievementFailedEvent )?.Invoke( _id, _error );
            }
        }

        internal static void ScoreSubmitted( string _id, string _error )
        {
            if ( _error == null )
            {
                submitScoreSucceededEvent?.Invoke( _id, new Dictionary<string, object>() );
            }
            else
            {
                submitScoreFailedEvent?.Invoke( _id, _error );
            }
        }

        internal static void ScoresLoaded( string _id, List<GPGScore> _scores, string _error )
        {
            if ( _error == null )
            {
                loadScoresSucceededEvent?.Invoke( _id, _scores );
            }
            else
            {
                loadScoresFailedEvent?.Invoke( _id, _error );
            }
        }

        internal static IEnumerator PlayerLoaded( string _id )
        {
            yield return null;
            GPGPlayerInfo player;
            if ( Instance.m_players.TryGetValue( _id, out player ) )
            {
                loadPlayerCompletedEvent?.Invoke( player, null );
            }
            else
            {
                loadPlayerFailedEvent?.Invoke( _id, "No player with ID " + _id );
            }
        }
    }
}
