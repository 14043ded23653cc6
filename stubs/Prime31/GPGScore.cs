// Stand-in for the Google Play Games plug-in: a score on a leaderboard, as the plug-in reports it.
namespace Prime31
{
    public class GPGScore
    {
        public string leaderboardId;
        public long value;
        /// <summary>
        /// When the score was written, in DateTime ticks
        /// </summary>
        public double writeTimestamp;
        public string formattedScore;
        public string playerId;
        /// <summary>
        /// 1 is the best score
        /// </summary>
        public long rank;
    }
}
