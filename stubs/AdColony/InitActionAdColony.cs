// Stand-in for the AdColony init action: creates ADCAdManager and hands it the configured zones.
using System.Collections.Generic;
using Disney.LaunchPadFramework;

namespace RensaVel.CoreUnitySystems
{
	public class InitActionAdColony : CrossPlatformInitAction
	{
		public InitActionAdColony() : base(true)
		{
			SetDefaultType<ADCAdManager>("AdColony", CommonInit);
		}

		/// <summary>
		/// The system's settings map each zone key (the ad names) to its zone ID.
		/// </summary>
		void CommonInit(ADCAdManager _instance, string _targetSkuName, IDictionary<string,object> _settings)
		{
			foreach(var zone in _settings)
			{
				_instance.AddZone(zone.Key, zone.Value.ToString());
			}
		}
	}
}
