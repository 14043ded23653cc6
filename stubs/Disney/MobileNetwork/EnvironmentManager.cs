// Stand-in for the framework's environment manager: the device facts the game reads.
namespace Disney.MobileNetwork
{
    public static class EnvironmentManager
    {
        /// <summary>
        /// The device's model name, set by InitActionEnvironmentManager.
        /// </summary>
        public static string DeviceModel { get; set; }
    }
}
