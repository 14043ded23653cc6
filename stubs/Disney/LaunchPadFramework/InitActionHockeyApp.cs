// Stand-in for the HockeyApp init action: that service is not rebuilt here, so the action only completes.
using System.Collections;

namespace Disney.LaunchPadFramework
{
    public class InitActionHockeyApp : InitAction
    {
        public override IEnumerator Perform()
        {
            Logger.LogInfo(this, "HockeyApp is not rebuilt here, nothing to initialise");
            yield break;
        }
    }
}
