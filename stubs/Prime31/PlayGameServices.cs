// Stand-in for the Google Play Games plug-in: an in-memory service with one local player; it answers through GPGManager's events, at once or, for a player look-up, on the next frame.
using System;
using System.Collections.Generic;

namespace Prime31
{
    /// <summary>
    /// The plug-in's calls. The achievement list, other players' scores and a refused sign-in are
    /// set only by the host's own calls (setAchievements, setScore, setSignInRefused).
    /// </summary>
    public static class PlayGameServices
    {
        public const string LOCAL_PLAYER_ID = "local";

        private const int INCREMENTAL_TYPE = 1;

        /// <summary>
        /// Signs the local player in, unless sign-in is refused
        /// </summary>
        public static void authenticate()
        {
            GPGManager state = GPGManager.Instance;
            state.m_signedIn = !state.m_refuseSignIn;
            GPGManager.SignedIn( state.m_signedIn ? null : "Sign-in refused" );
        }

        public static bool isSignedIn()
        {
            return GPGManager.Instance.m_signedIn;
        }

        /// <summary>
        /// The player's achievements, as copies (the plug-in reports, it does not share)
        /// </summary>
        public static List<GPGAchievementMetadata> getAllAchievementMetadata()
        {
            return GPGManager.Instance.m_achievements.ConvertAll( ( _item ) => _item.Copy() );
        }

        public static void unlockAchievement( string _id, bool _showsCompletionNotification )
        {
            GPGAchievementMetadata achievement = Find( _id, false );
            if ( achievement != null )
            {
                achievement.completedSteps = achievement.numberOfSteps;
                achievement.unlocked = true;
                GPGManager.AchievementUpdated( false, _id, null );
            }
        }

        /// <summary>
        /// Adds steps to an incremental achievement, up to its total; reaching it unlocks
        /// </summary>
        public static void incrementAchievement( string _id, int _numSteps )
        {
            GPGAchievementMetadata achievement = Find( _id, true );
            if ( achievement != null )
            {
                achievement.completedSteps = Math.Min( achievement.completedSteps + _numSteps, achievement.numberOfSteps );
                achievement.unlocked = achievement.completedSteps == achievement.numberOfSteps;
                GPGManager.AchievementUpdated( true, _id, null );
            }
        }

        /// <summary>
        /// The achievement when the player is signed in and has it (of the incremental type for an
        /// increment), else null once the failed event is raised
        /// </summary>
        private static GPGAchievementMetadata Find( string _id, bool _increment )
        {
            GPGAchievementMetadata achievement = GPGManager.Instance.m_achievements.Find( ( _item ) => _item.achievementId == _id );
            if ( !isSignedIn() || achievement == null || ( _increment && achievement.type != INCREMENTAL_TYPE ) )
            {
                GPGManager.AchievementUpdated( _increment, _id, "Not signed in, or no such achievement to update: " + _id );
                return null;
            }

            return achievement;
        }

        /// <summary>
        /// Keeps the local player's score when it beats their best on that leaderboard
        /// </summary>
        public static void submitScore( string _leaderboardId, long _score, string _metadata )
        {
            if ( !isSignedIn() || string.IsNullOrEmpty( _leaderboardId ) )
            {
                GPGManager.ScoreSubmitted( _leaderboardId, "Not signed in or no leaderboard" );
                return;
            }

            setScore( _leaderboardId, LOCAL_PLAYER_ID, null, _score );
            GPGManager.ScoreSubmitted( _leaderboardId, null );
        }

        /// <summary>
        /// Loads the scores ranked _from (1 is the best) to _from + _count - 1
        /// </summary>
        public static void loadScoresForLeaderboard( string _leaderboardId, int _from, int _count )
        {
            if ( !isSignedIn() )
            {
                GPGManager.ScoresLoaded( _leaderboardId, null, "Not signed in" );
                return;
            }

            Dictionary<string, GPGScore> board;
            List<GPGScore> ranked = GPGManager.Instance.m_scores.TryGetValue( _leaderboardId, out board ) ? new List<GPGScore>( board.Values ) : new List<GPGScore>();
            ranked.Sort( ( _a, _b ) => _b.value.CompareTo( _a.value ) );
            for ( int i = 0; i < ranked.Count; ++i )
            {
                ranked[i].rank = i + 1;
            }

            int start = Math.Min( Math.Max( _from - 1, 0 ), ranked.Count );
            GPGManager.ScoresLoaded( _leaderboardId, ranked.GetRange( start, Math.Min( _count, ranked.Count - start ) ), null );
        }

        /// <summary>
        /// Answers on the next frame with the player when known (the local player, or one with a
        /// score), else fails
        /// </summary>
        public static void loadPlayer( string _playerId )
        {
            GPGManager.Instance.StartCoroutine( GPGManager.PlayerLoaded( _playerId ) );
        }

        public static void showAchievements()
        {
            GPGManager.Instance.m_achievementsShown = true;
        }

        public static void showLeaderboard( string _leaderboardId )
        {
            GPGManager.Instance.m_leaderboardShown = _leaderboardId;
        }

        /// <summary>
        /// Host: whether the achievements UI was shown
        /// </summary>
        public static bool achievementsShown
        {
            get
            {
                return GPGManager.Instance.m_achievementsShown;
            }
        }

        /// <summary>
        /// Host: the leaderboard whose UI was shown last, or null
        /// </summary>
        public static string leaderboardShown
        {
            get
            {
                return GPGManager.Instance.m_leaderboardShown;
            }
        }

        /// <summary>
        /// Host: the player's achievements
        /// </summary>
        public static void setAchievements( params GPGAchievementMetadata[] _achievements )
        {
            GPGManager.Instance.m_achievements = new List<GPGAchievementMetadata>( _achievements );
        }

        /// <summary>
        /// Host: whether sign-in is refused
        /// </summary>
        public static void setSignInRefused( bool _refused )
        {
            GPGManager.Instance.m_refuseSignIn = _refused;
        }

        /// <summary>
        /// Host (and submitScore): a player's score, kept when it beats their best. A name makes
        /// the player known to loadPlayer.
        /// </summary>
        public static void setScore( string _leaderboardId, string _playerId, string _name, long _score )
        {
            GPGManager state = GPGManager.Instance;
            if ( _name != null )
            {
                state.m_players[_playerId] = new GPGPlayerInfo { playerId = _playerId, name = _name };
            }

            if ( !state.m_scores.ContainsKey( _leaderboardId ) )
            {
                state.m_scores[_leaderboardId] = new Dictionary<string, GPGScore>();
            }

            GPGScore best;
            if ( !state.m_scores[_leaderboardId].TryGetValue( _playerId, out best ) || _score > best.value )
            {
                state.m_scores[_leaderboardId][_playerId] = new GPGScore { leaderboardId = _leaderboardId, playerId = _playerId, value = _score, formattedScore = _score.ToString(), writeTimestamp = DateTime.Now.Ticks };
            }
        }
    }
}
