// Stand-in for the framework's service locator: one registered instance per type.
namespace Disney.MobileNetwork
{
    public static class Service
    {
        /// <summary>
        /// Registers _service as the instance of T, replacing any earlier one.
        /// </summary>
        public static void Set<T>(T _service)
        {
            StandInState.Instance.Services[typeof(T)] = _service;
        }

        /// <summary>
        /// The registered instance of T, or default when none is.
        /// </summary>
        public static T Get<T>()
        {
            object service;
            return StandInState.Instance.Services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
        }

        public static bool IsSet<T>()
        {
            return StandInState.Instance.Services.ContainsKey(typeof(T));
        }
    }
}
