using System;
using System.Collections.Generic;
using Disney.MobileNetwork;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.Utility.DesignPatterns;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Prime31;
using VelreNor.TheGoodDinosaur.SocialServices.P31GPG;

namespace VelreNor.TheGoodDinosaur.SocialServices
{
	/// <summary>
	/// Sets Prime31GooglePlayGames as Social.Active on Awake. It wraps authentication, leaderboards
	/// and score submission around that platform.
	/// </summary>
	public class SocialGameServicesManager : Singleton<SocialGameServicesManager>
	{
        /// <summary>
        /// Holds an EAuthStatus saved as an int in encrypted prefs.
        /// </summary>
        internal static string PREFS_SOCIAL_SERVICES_AUTH_KEY = "velrenor.gooddino.socialservicesauthstatus";

		private AchievementTracker m_achievementTracker = new AchievementTracker();

		private bool m_suppressMessages;
        public bool SuppressMessages
        {
            get
            {
                return m_suppressMessages;
            }
            set
            {
                m_suppressMessages = value;
            }
        }

        public static AchievementTracker Achievements
        {
            get
            {
                return Singleton<SocialGameServicesManager>.Instance.m_achievementTracker;
            }
        }

        /// <summary>
        /// Saved as its int value, so reordering or inserting members changes the meaning of
        /// statuses that are already saved.
        /// </summary>
        public enum EAuthStatus
		{
            NONE,

            DID_AUTH,

			REFUSED_AUTH
		}

        public void Awake()
        {
            // Restore the earlier result before anything calls GetAuthStatus. A missing key reads
            // as NONE.
            m_authStatus = (EAuthStatus) EncryptedPlayerPrefs.GetInt( PREFS_SOCIAL_SERVICES_AUTH_KEY, (int) EAuthStatus.NONE );
            Configure();
        }

        private EAuthStatus m_authStatus = EAuthStatus.NONE;
        public EAuthStatus GetAuthStatus()
        {
            return m_authStatus;
        }

        /// <summary>
		/// Gets the the display name for the current platform
		/// (e.g. Launchpad does not authenticate, Google Play for Google)
		/// </summary>
		public string SocialPlatform
        {
            get
            {
                return ServiceUtils.LocalizeString( "SOCIAL_PLATFORM_GOOGLE", "Google Play Games" );
            }
        }

        /// <summary>
        /// Checks the current state of authentication
        /// </summary>
        /// <returns>TRUE if already previously signed in, FALSE if need to attempt to sign in</returns>
        public bool IsAuthenticated()
        {
            return Social.localUser.authenticated;
        }

        private void Configure()
        {
            // Must run before any Social call, because Social routes every call to Social.Active.
            Social.Active = Prime31GooglePlayGames.Instance;
        }

        /// <summary>
        /// Authenticate the local user into the system
        /// </summary>
        /// <param name="callback">Callback after verifying successful authentication</param>
        public void Authenticate(Action<bool> callback)
        {
            //If already authenticated, than do nothing
            if ( Social.localUser.authenticated )
            {
                // Already signed in: the callback runs synchronously with true. There is no age
                // check and no status write.
                if ( callback != null )
                {
                    callback( true );
                }
                return;
            }

            // Underage players are never sent to sign-in. The callback gets false, the saved
            // status is left as it was, and no dialog is shown.
            AgeGateManager gate = new AgeGateManager();
            if ( !gate.IsOfAge )
            {
                Logger.LogInfo( this, "User is underage, skipping Authenticate()" );
                if ( callback != null )
                {
                    callback( false );
                }
                return;
            }

            Social.localUser.Authenticate( ( success ) =>
            {
                // The status follows authenticated, not the success flag. It is saved on every
                // attempt, so a refusal is remembered across launches.
                m_authStatus = Social.localUser.authenticated ? EAuthStatus.DID_AUTH : EAuthStatus.REFUSED_AUTH;
                EncryptedPlayerPrefs.SetInt( PREFS_SOCIAL_SERVICES_AUTH_KEY, (int)m_authStatus );
                EncryptedPlayerPrefs.Save();

                if ( success )
                {
                    if ( callback != null )
                    {
                        callback( Social.localUser.authenticated );
                    }

                    // Load the latest achievements list
                    if ( Social.localUser.authenticated )
                    {
                        // The tracker initializes only once the player is signed in, and only
                        // after the caller's callback has run.
                        m_achievementTracker.Initialize();
                    }
                }
                else
                {
                    //Display failed dialog
                    if ( !SuppressMessages )
                    {
                        // The failure dialog is shown only when messages are not suppressed.
                        // CheckAuth suppresses them for its silent sign-in.
                        DialogConfig config = new DialogConfig()
                        {
                            TitleTag = "DIALOG_ERROR_TITLE",
                            MessageTag = "DIALOG_AUTH_FAILED_BODY",
                            Replacements = new string[] { SocialPlatform }
                        };
                        Singleton<DialogManager>.Instance.DisplayDialog( config );
                    }

                    if ( callback != null )
                    {
                        callback( false );
                    }
                }
            } );
        }

        /// <summary>
        /// This is BAD, but temporary, moves auth flow to after dialogs
        /// </summary>
        public void CheckAuth()
        {
            // Silent sign-in is tried only for players who signed in before. NONE and REFUSED_AUTH
            // are left alone.
            if ( AgeGateManager.IsOldEnough && GetAuthStatus() == EAuthStatus.DID_AUTH )
            {
                SuppressMessages = true;
                Authenticate( ( success ) =>
                {
                    // Restored in the callback. Every path through Authenticate calls it, so
                    // suppression never stays on.
                    SuppressMessages = false;
                } );
            }
        }

        /// <summary>
        /// Displays the platform-native achievements display
        /// </summary>
        public void DisplayAchievements()
        {
            Authenticate( ( success ) =>
            {
                if ( success )
                {
                    Social.ShowAchievementsUI();
                }
            } );
        }

        /// <summary>
        /// Structure to hold score entry data
        /// </summary>
        public struct ScoreEntry
        {
            public string userName;
            public Texture2D image;
            public long score;
            public DateTime date;
            public string formattedScore;
            public bool isFriend;
            public UserState userState;
            public long rank;
        }

        /// <summary>
        /// Loads the leaderboard data for a particular leaderboard
        /// using defaults by PROBABLY store the range and total
        /// scores because we need to call this for other leaderboards
        /// </summary>
        /// <param name="leaderboard">Leaderboard to fetch</param>
        /// <param name="userScope">User scope to pull</param>
        /// <param name="timeScope">Time scope to pull</param>
        /// <param name="startRange">Start range (NOTE: Start range is inclusive, so start 0 is actually 0)</param>
        /// <param name="maxNumResults">Maximum number of results (can't be more than 100)</param>
        /// <param name="callback">Callback on success or failure</param>
        public void LoadLeaderboard(ELeaderboard leaderboard, Action<ScoreEntry[]> callback, UserScope userScope = UserScope.Global, TimeScope timeScope = TimeScope.AllTime, int startRange = 1, int maxNumResults = 100 )
        {
            // A count above 100 is rejected before any request is made.
            if ( maxNumResults > 100 )
            {
                throw new ArgumentException( "maxNumResults cannot exceed 100" );
            }

            if ( !IsAuthenticated() )
            {
                // Not being signed in gives null, while a failed load gives an empty array, so
                // callers can tell the two apart.
                callback( null );
                return;
            }

            ILeaderboard socialLeaderboard = Social.CreateLeaderboard();
            socialLeaderboard.id = SocialEnums.GetLeaderboardID( leaderboard );
            // Range is (from, count). The defaults, start 1 and 100 results, ask for entries 1 to
            // 100.
            socialLeaderboard.range = new Range( startRange, maxNumResults );
            socialLeaderboard.timeScope = timeScope;
            socialLeaderboard.userScope = userScope;
            
            socialLeaderboard.LoadScores( ( leaderboardSuccess ) =>
            {
                if( leaderboardSuccess )
                {
                    // Keyed by user ID, so a user who appears twice keeps only the last entry,
                    // while userIds still lists both.
                    Dictionary<string, ScoreEntry> scores = new Dictionary<string, ScoreEntry>();
                    string[] userIds = new string[socialLeaderboard.scores.Length];
                    int i = 0;

                    foreach( var score in socialLeaderboard.scores )
                    {
                        userIds[i] = score.userID;
                        i++;

                        ScoreEntry entry = new ScoreEntry()
                        {
                            score = score.value,
                            formattedScore = score.formattedValue,
                            date = score.date,
                            rank = score.rank
                        };

                        scores[score.userID] = entry;
                    }

                    // Names and user fields are filled in a second step. Entries whose user does
                    // not come back keep only their score fields.
                    Social.LoadUsers( userIds, ( users ) => 
                    {
                        foreach( var user in users )
                        {
                            // ScoreEntry is a struct, so this is a copy. It must be written back,
                            // or the dictionary keeps the old value.
                            ScoreEntry entry = scores[user.id];

                            entry.userName = user.userName;
                            entry.image = user.image;
                            entry.isFriend = user.isFriend;
                            entry.userState = user.state;

                            scores[user.id] = entry;
                        }

                        ScoreEntry[] scoreArray = new ScoreEntry[scores.Count];
                        scores.Values.CopyTo( scoreArray, 0 );

                        // Dictionary order is not defined, so entries are sorted by ascending rank
                        // before returning.
                        Array.Sort<ScoreEntry>( scoreArray, ( ScoreEntry x, ScoreEntry y ) =>
                        {
                            return x.rank.CompareTo( y.rank );
                        } );

                        callback( scoreArray );
                    } );
                }
                else
                {
                    callback( new ScoreEntry[0] );
                }
            } );
        }

        /// <summary>
        /// Displays the platform native score submission screen
        /// </summary>
        /// <param name="leaderboard">Leaderboard to fetch</param>
        public void DisplayLeaderboard(ELeaderboard leaderboard)
        {
            Authenticate( ( success ) =>
            {
                if ( success )
                {
                    // Must come before ShowLeaderboardUI, which reads the static value set here.
                    Prime31GooglePlayGames.SetNextLeaderboard( SocialEnums.GetLeaderboardID( leaderboard ) );
                    Social.ShowLeaderboardUI();
                }
            } );
        }

        
        /// <summary>
        /// Submits the score to the leaderboard.  Will handle displaying
        /// an error if the service fails (unlike standard leaderboard promotion)
        /// </summary>
        /// <param name="leaderboard">Leaderboard to report on</param>
        /// <param name="score">Score to report</param>
        /// <param name="callback">Callback for success or failure</param>
        public void SubmitScore(ELeaderboard leaderboard, long score, Action<bool> callback = null)
        {
            // The overlay is shown before sign-in and hidden on every path below, including a
            // failed sign-in.
            DialogManager.Instance.ShowOverlay();

            Authenticate( ( success ) =>
            {
                if(success )
                {
                    Social.ReportScore( score, SocialEnums.GetLeaderboardID( leaderboard ), ( scoreSuccess ) =>
                    {
                        DialogManager.Instance.HideOverlay();

                        if ( !scoreSuccess )
                        {
                            if ( callback != null )
                            {
                                callback( false );
                            }
                        }
                        else
                        {
                            if ( callback != null )
                            {
                                callback( true );
                            }
                        }
                    } );
                }
                else
                {
                    DialogManager.Instance.HideOverlay();
                    if ( callback != null )
                    {
                        callback( false );
                    }
                }
            } );
        }
        
        void OnApplicationPause( bool pauseStatus )
        {
            // when application resume - submit cached achievements
            if ( !pauseStatus && Social.localUser.authenticated )
            {
                // Runs only on resume (pauseStatus false) and only while the player is signed in.
                m_achievementTracker.OnApplicationResume();
            }
        }
	}
}
