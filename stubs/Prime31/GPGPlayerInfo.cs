// Stand-in for the Google Play Games plug-in: a player, as the plug-in reports it.
namespace Prime31
{
    public class GPGPlayerInfo
    {
        public string name;
        public string playerId;
    }
}
