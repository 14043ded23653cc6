using System;
using Disney.LaunchPadFramework;
using Prime31;
using UnityEngine.SocialPlatforms;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    /// <summary>
    /// The local user of Prime31GooglePlayGames. It keeps no sign-in state of its own: the
    /// plug-in's sign-in is read every time.
    /// </summary>
    public class PGPGLocalUser : ILocalUser
    {
        private Action<bool> m_callback;

        /// <summary>
        /// TRUE while the plug-in has a player signed in
        /// </summary>
        public bool authenticated
        {
            get
            {
                return PlayGameServices.isSignedIn();
            }
        }

        /// <summary>
        /// Signs in through the plug-in
        /// </summary>
        /// <param name="_callback">Callback for success or failure</param>
        public void Authenticate( Action<bool> _callback )
        {
            // Subscribe before signing in so that no answer is missed.
            m_callback = _callback;
            GPGManager.authenticationSucceededEvent += Succeeded;
            GPGManager.authenticationFailedEvent += Failed;
            PlayGameServices.authenticate();
        }

        private void Succeeded( string _playerId )
        {
            Done( true );
        }

        private void Failed( string _error )
        {
            Logger.LogWarning( this, "Sign-in failed: " + _error );
            Done( false );
        }

        private void Done( bool _success )
        {
            GPGManager.authenticationSucceededEvent -= Succeeded;
            GPGManager.authenticationFailedEvent -= Failed;
            m_callback( _success );
        }
    }
}
