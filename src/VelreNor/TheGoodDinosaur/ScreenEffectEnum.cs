namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Identifies a full-screen effect.
    /// </summary>
    public enum ScreenEffectEnum
    {
        NONE,
        FLASH
    }
}
