namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Which game speed scale an object follows.
    /// </summary>
    public enum DeltaTimeImpact
    {
        NO_IMPACT,
        OBSTACLE_IMPACT,
        CHARACTER_IMPACT
    }
}
