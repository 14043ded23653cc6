// Stand-in for the local notification plug-in init action: that service is not rebuilt here, so the action only completes.
using System.Collections;

namespace Disney.LaunchPadFramework
{
    public class InitActionLocalNotificationPlugin : InitAction
    {
        public override IEnumerator Perform()
        {
            Logger.LogInfo(this, "The local notification plug-in is not rebuilt here, nothing to initialise");
            yield break;
        }
    }
}
