namespace VelreNor.TheGoodDinosaur.SocialServices
{
    /// <summary>
    /// The game's leaderboards. SocialEnums maps each one to its service ID.
    /// </summary>
    public enum ELeaderboard
    {
        ENDLESS
    }
}
