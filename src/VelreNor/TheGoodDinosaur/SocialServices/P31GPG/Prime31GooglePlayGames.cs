using UnityEngine;
using UnityEngine.SocialPlatforms;
using Prime31;
using System;
using Disney.LaunchPadFramework;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// SocialGameServicesManager sets this class as Social.Active, so calls made through Social
    /// arrive here. Most operations hand off to a one-shot request class.
    /// </summary>
    public class Prime31GooglePlayGames : ISocialPlatform
    {
        /// <summary>
        /// Created on first access to Instance. The private constructor allows only this one
        /// instance, which owns the single local user.
        /// </summary>
        private static Prime31GooglePlayGames m_instance;

        /// <summary>
        /// This field is static and never cleared. ShowLeaderboardUI shows whichever id was set
        /// last, or null if none was set.
        /// </summary>
        private static string m_nextLeaderboard;

        private PGPGLocalUser m_localUser;

        private Prime31GooglePlayGames()
        {
            m_localUser = new PGPGLocalUser();
        }

        public static Prime31GooglePlayGames Instance
        {
            get
            {
                if ( m_instance == null )
                {
                    m_instance = new Prime31GooglePlayGames();
                }

                return m_instance;
            }
        }


        /// <summary>
        /// Sets the next leaderboard to show when ShowLeaderboardUI is called
        /// (Hacky, since ShowLeaderboardUI can't take parameters)
        /// </summary>
        /// <param name="_leaderboardID"></param>
        public static void SetNextLeaderboard( string _leaderboardID )
        {
            m_nextLeaderboard = _leaderboardID;
        }

        #region implemented abstract members of ISocialPlatform

        /// <summary>
        /// Loads user data by ID
        /// </summary>
        /// <param name="userIDs">User to look up IDs for</param>
        /// <param name="callback">Callback for succes or failure</param>
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            PGPGUserRequest.Request( userIDs, callback );
        }

        /// <summary>
        /// Reports progress on achievements
        /// </summary>
        /// <param name="achievementID">ID of the achievement</param>
        /// <param name="progress">Amount of completion (0-100)</param>
        /// <param name="callback">Callback for success or failure</param>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            PGPGReportProgressRequest.Request( achievementID, progress, callback );
        }

        /// <summary>
        /// Loading achievement descriptions is not supported
        /// </summary>
        /// <param name="callback">Callback for success (with achievement descriptions)
        /// or failure (empty)</param>
        public void LoadAchievementDescriptions( Action<IAchievementDescription[]> callback)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Loads achievement metadata from third party source
        /// </summary>
        /// <param name="callback">Callback for success (with achievements) or failure (empty)</param>
        public void LoadAchievements( Action<IAchievement[]> callback )
        {
            PGPGAchievementRequest.Request( callback );
        }

        /// <summary>
        /// Creating achievements is not supported
        /// </summary>
        public IAchievement CreateAchievement()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Create a leaderboard according to the interface
        /// </summary>
        /// <returns>Creates a brand new leaderboard, unchange by the system</returns>
        public ILeaderboard CreateLeaderboard()
        {
            // Each call returns a new leaderboard object. Callers set the id, range and scopes
            // before loading.
            return new PGPGLeaderboard();
        }

        /// <summary>
        /// Report the player's score to the third party source
        /// </summary>
        /// <param name="score">Score to report</param>
        /// <param name="board">Board to report in</param>
        /// <param name="callback">Callback for success or failure</param>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            PGPGReportScoreRequest.Request( score, board, callback );
        }

        /// <summary>
        /// Loads scores according to the specified parameters in the leaderboard
        /// </summary>
        /// <param name="leaderboardID">Leaderboard ID to look up</param>
        /// <param name="callback">Callback for success (with scores) or failure (empty)</param>
        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            // Wraps the overload that takes a board. A failed load gives an empty array, never
            // null.
            ILeaderboard lb = CreateLeaderboard();
            lb.id = leaderboardID;

            LoadScores( lb, ( bool result ) =>
                {
                    if ( result )
                    {
                        callback( lb.scores );
                    }
                    else
                    {
                        callback( new IScore[0] );
                    }
                } );
        }

        /// <summary>
        /// Bring up the Google Play achievements UI
        /// </summary>
        public void ShowAchievementsUI()
        {
            PlayGameServices.showAchievements();
        }

        /// <summary>
        /// Bring up the Google Play leaderboards UI
        /// </summary>
        public void ShowLeaderboardUI()
        {
            // SetNextLeaderboard must be called first. DisplayLeaderboard in the manager does this
            // just before calling here.
            PlayGameServices.showLeaderboard( m_nextLeaderboard );
        }
        
        /// <summary>
        /// Authenticate the user with the Play Games Service
        /// </summary>
        /// <param name="user">Local user to authenticate</param>
        /// <param name="callback">Callback for success or failure</param>
        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            // This is a reference comparison, so only the object from localUser is accepted and
            // any other ILocalUser throws.
            if ( user != m_localUser )
            {
                throw new NotSupportedException( "Cannot authenticate as someone other than the local user" );
            }

            m_localUser.Authenticate( callback );
        }

        /// <summary>
        /// Loads friend data for the local user
        /// </summary>
        /// <param name="user">Local user to look for friends for</param>
        /// <param name="callback">Callback for success or failure</param>
        public void LoadFriends(ILocalUser user, Action<bool> callback)
        {
            if ( user != m_localUser )
            {
                throw new NotSupportedException( "Cannot load friends for other players" );
            }

            m_localUser.Authenticate( callback );
        }

        /// <summary>
        /// Loads scores according to the specified parameters in the leaderboard
        /// </summary>
        /// <param name="board">Leaderboard to look up</param>
        /// <param name="callback">Callback for success</param>
        public void LoadScores(ILeaderboard board, Action<bool> callback)
        {
            // The board loads its own scores, so any ILeaderboard passed in must implement
            // LoadScores itself.
            board.LoadScores( callback );
        }

        /// <summary>
        /// If the leaderboard is in the process of loading
        /// </summary>
        /// <param name="board">Board to look up if loading</param>
        /// <returns>TRUE if loading, FALSE if not</returns>
        public bool GetLoading(ILeaderboard board)
        {
            return board.loading;
        }

        /// <summary>
        /// The local user, can authenticate stuff and check scores for user
        /// </summary>
        public ILocalUser localUser
        {
            get
            {
                return m_localUser;
            }
        }
        #endregion

        
    }
}
