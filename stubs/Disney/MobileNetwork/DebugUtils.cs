// Stand-in for the framework's debug helpers.
using UnityEngine;

namespace Disney.MobileNetwork
{
    public static class DebugUtils
    {
        /// <summary>
        /// Logs _message as an error when _condition is false.
        /// </summary>
        public static void Assert(bool _condition, string _message)
        {
            if (!_condition)
                Debug.LogError("Assertion failed: " + _message);
        }
    }
}
