/*
 * Registers MoPubAdManager under the name MoPub and, in CommonInit, fills its ad unit table from
 * the settings dictionary. Each variation under the target SKU's Interstitials adds its entry's
 * Name with its AdSet when both its device (Phone or Tablet) and its orientation (always Landscape
 * here) match. The finished table goes to MoPubAdManager.Instance, which must already exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Disney.LaunchPadFramework;
using RensaVel.CoreUnitySystems;
using UnityEngine;

namespace RensaVel.CoreUnitySystems
{
	public class InitActionMoPub : CrossPlatformInitAction
	{
		public InitActionMoPub() : base(true)
		{
			SetDefaultType<MoPubAdManager>("MoPub", CommonInit);
		}
		
		void CommonInit(MoPubAdManager instance, string targetSkuName, IDictionary<string,object> settings)
		{
			IDictionary<string,object> adUnitNamesToIDs = new Dictionary<string,object>();

			string currentVariation = "Tablet";
			string currentOrientation = "Landscape";

			// Diagonal in inches: 1920x1080 at 320 dpi gives about 2203 pixels / 320 ≈ 6.88, so
			// Tablet; a dpi of 0 gives infinity, also Tablet.
			float diagonal = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
			if(diagonal < 6.8f)
			{
				currentVariation = "Phone";
			}

			Debug.Log("Screen size: " + diagonal + " is a " + currentVariation);

			ArrayList skusArray = settings["SKUs"] as ArrayList;
			foreach(object sku in skusArray)
			{
				Dictionary<string,object> skuEntry = sku as Dictionary<string,object>;

				foreach(string name in skuEntry.Keys)
				{
					// Only the key is upper-cased, so targetSkuName must already be upper case to
					// match.
					if(name.ToUpper() != targetSkuName)
						continue;
					
					Dictionary<string, object> skuDetails = skuEntry[name] as Dictionary<string,object>;
					if(!skuDetails.ContainsKey("Interstitials"))
						continue;
					
					ArrayList interstitials = skuDetails["Interstitials"] as ArrayList;
					foreach(Dictionary<string,object> current in interstitials)
					{
						ArrayList variations = current["Variations"] as ArrayList;
						foreach(Dictionary<string,object> variation in variations)
						{
							string deviceSetting = variation["Device"] as string;
							string orientationSetting = variation["Orientation"] as string;
							bool deviceMatches = deviceSetting == currentVariation;
							bool orientationMatches = orientationSetting == currentOrientation;
							if(!deviceMatches || !orientationMatches)
								continue;

							string adSetString = variation["AdSet"] as string;
							string adName = current["Name"] as string;
							
							Disney.LaunchPadFramework.Logger.LogInfo(this, "Adding MoPub Ad: " + adName + " - " + adSetString);
							// Add throws if two matching variations share the same Name.
							adUnitNamesToIDs.Add(adName, adSetString);
						}
					}
				}
			}

			MoPubAdManager.Instance.SetAdUnitNamesToIDs(adUnitNamesToIDs);
			MoPubHelper.ReportApplicationOpen("YOUR_APP_STORE_ID");
		}
	}
}
