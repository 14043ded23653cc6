namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// A component told when the pool manager spawns or recycles its object.
    /// </summary>
    public interface IPooledComponent
    {
        void OnSpawn();
        void OnReset();
    }
}
