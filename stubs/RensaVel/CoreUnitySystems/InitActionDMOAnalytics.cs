// Stand-in for the DMO analytics init action: that service is not rebuilt here, so the action only completes.
using System.Collections;
using Disney.LaunchPadFramework;

namespace RensaVel.CoreUnitySystems
{
	public class InitActionDMOAnalytics : InitAction
	{
		public override IEnumerator Perform()
		{
			Logger.LogInfo(this, "DMO analytics is not rebuilt here, nothing to initialise");
			yield break;
		}
	}
}
