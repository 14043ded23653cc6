namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Names of the game flow states.
    /// </summary>
    public static class StateMachineStates
    {
        public const string Boot = "Boot";
    }
}
