namespace VelreNor.TheGoodDinosaur
{
    public static class GameController
    {
        /// <summary>
        /// The kind of level the current or last run plays.
        /// </summary>
        public static LevelGeneratorEnum LevelGenerator { get; set; }
    }
}
