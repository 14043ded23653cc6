using UnityEngine.SocialPlatforms;
using Disney.LaunchPadFramework;
using System.Collections.Generic;
using System.Threading;
using Prime31;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// Handles a single request for user data
    /// This is a bit hacky to handle logic that should be a member
    /// function of the Prime31GooglePlayGames class itself. However
    /// we do not want to modify the plugin code in this project
    /// so we must develop a workaround extension class as such.
    /// </summary>
    public class PGPGUserRequest 
    {

        /// <summary>
        /// The request completes once one player per entry here has arrived, so duplicate IDs are
        /// counted separately.
        /// </summary>
        private string[] m_userIDs;

        private System.Action<IUserProfile[]> m_callback;

        private List<GPGPlayerInfo> m_loadedPlayers;

        private PGPGUserRequest(string[] userIDs, System.Action<IUserProfile[]> callback)
        {
            m_loadedPlayers = new List<GPGPlayerInfo>();
            m_userIDs = userIDs;
            m_callback = callback;
        }

        /// <summary>
        /// Performs a user server request
        /// </summary>
        /// <param name="userIDs">User to look up IDs for</param>
        /// <param name="callback">Callback for succes or failure</param>
        public static void Request(string[] userIDs, System.Action<IUserProfile[]> callback)
        {
            new PGPGUserRequest(userIDs, callback)._Request();
        }

        private void _Request()
        {
            //Nothing to load, report straight away
            if ( m_userIDs.Length == 0 )
            {
                // An empty input completes synchronously with an empty array and never subscribes
                // to events.
                m_callback( PGPGUser.ConvertList( m_loadedPlayers ) );
                return;
            }

            Setup();
            
            //Load the users
            foreach (string userID in m_userIDs)
            {
                // One load is sent per ID. Results come back through loadPlayerCompletedEvent in
                // any order.
                PlayGameServices.loadPlayer(userID);
            }
        }

        private void Loaded( GPGPlayerInfo _player, string _what )
        {
            //Thread safey in case events fire at same time
            bool success = false;
            // The lock stops two events that arrive together from both seeing the final count. The
            // callback then runs outside the lock.
            lock ( m_loadedPlayers )
            {
                // The event is static and shared by all requests, so a player counts only while this
                // request still waits for that ID.
                if ( m_loadedPlayers.FindAll( loaded => loaded.playerId == _player.playerId ).Count ==
                     System.Array.FindAll( m_userIDs, userID => userID == _player.playerId ).Length )
                    return;

                m_loadedPlayers.Add( _player );
                
                //Broadcast success once we've loaded everyone
                if ( m_loadedPlayers.Count == m_userIDs.Length )
                {
                    // Only the call that brings the count up to the number of IDs unsubscribes and
                    // reports.
                    Cleanup();
                    success = true;
                }
            }

            if ( success )
            {
                m_callback( PGPGUser.ConvertList( m_loadedPlayers ) );
            }
            
        }

        private void Failed( string _userID, string _message )
        {
            // Failures of other requests' lookups are ignored by ID.
            if ( System.Array.IndexOf( m_userIDs, _userID ) < 0 )
                return;

            Cleanup();
            Logger.LogWarning( this, _message );
            m_callback( new IUserProfile[0] );
        }

        private void Setup()
        {
            GPGManager.loadPlayerCompletedEvent += Loaded;
            GPGManager.loadPlayerFailedEvent += Failed;
        }

        private void Cleanup()
        {
            GPGManager.loadPlayerCompletedEvent -= Loaded;
            GPGManager.loadPlayerFailedEvent -= Failed;
        }
    }
}
