namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// A component updated by GameStateUpdate with the scaled delta time.
    /// </summary>
    public interface IGameStateUpdate
    {
        void OnGameStateUpdate(float _deltaTime);
    }
}
