// Stand-in for the framework's coroutine helper.
using System.Collections;

namespace Disney.LaunchPadFramework.Utility
{
    public static class CoroutineHelper
    {
        /// <summary>
        /// Steps _coroutine to its end at once, running nested IEnumerators too; other yielded values are ignored.
        /// </summary>
        public static void RunCoroutineToCompletion(IEnumerator _coroutine)
        {
            while (_coroutine.MoveNext())
            {
                IEnumerator nested = _coroutine.Current as IEnumerator;
                if (nested != null)
                    RunCoroutineToCompletion(nested);
            }
        }
    }
}
