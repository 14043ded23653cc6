// Stand-in for the Kochava init action: that service is not rebuilt here, so the action only completes.
using System.Collections;

namespace Disney.LaunchPadFramework
{
    public class InitActionKochava : InitAction
    {
        public override IEnumerator Perform()
        {
            Logger.LogInfo(this, "Kochava is not rebuilt here, nothing to initialise");
            yield break;
        }
    }
}
