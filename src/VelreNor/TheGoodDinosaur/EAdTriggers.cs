namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// The places in the game that show an ad; TGD_AdManager maps each onto its ad name.
    /// </summary>
    public enum EAdTriggers
    {
        JOURNEY_RESULTS,
        ENDLESS_RESULTS,
        BONANZA_RESULTS,
        BERRY_BONUS
    }
}
