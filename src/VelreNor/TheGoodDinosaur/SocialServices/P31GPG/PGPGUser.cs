/*
 * Wraps a Prime31 GPGPlayerInfo as a Unity IUserProfile so that loaded players can be returned
 * through the social platform interface. Name and ID are read from the wrapped player; the friend
 * flag, online state and image are fixed values and are not data from the service.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using Prime31;

namespace VelreNor.TheGoodDinosaur.SocialServices.P31GPG
{
    public class PGPGUser : IUserProfile
    {

        private GPGPlayerInfo m_player;

        public PGPGUser(GPGPlayerInfo _original)
        {
            m_player = _original;
        }

        /// <summary>
        /// Builds one profile per player at the same index, so the output order matches the input;
        /// an empty list gives an empty array.
        /// </summary>
        public static IUserProfile[] ConvertList(List<GPGPlayerInfo> _players)
        {
            IUserProfile[] convert = new IUserProfile[_players.Count];

            for (int i = _players.Count - 1; i >= 0; i-- )
            {
                convert[i] = new PGPGUser(_players[i]);
            }

            return convert;
        }

        public string userName
        {
            get
            {
                return m_player.name;
            }
        }

        public string id
        {
            get
            {
                return m_player.playerId;
            }
        }

        public bool isFriend
        {
            get
            {
                return true;
            }
        }

        public UserState state
        {
            get
            {
                return UserState.Offline;
            }
        }

        public Texture2D image
        {
            get
            {
                return null;
            }
        }
    }
}
