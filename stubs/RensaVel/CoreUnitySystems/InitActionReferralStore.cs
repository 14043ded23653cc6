// Stand-in for the referral store init action: that service is not rebuilt here, so the action only completes.
using System.Collections;
using Disney.LaunchPadFramework;

namespace RensaVel.CoreUnitySystems
{
	public class InitActionReferralStore : InitAction
	{
		public override IEnumerator Perform()
		{
			Logger.LogInfo(this, "The referral store is not rebuilt here, nothing to initialise");
			yield break;
		}
	}
}
