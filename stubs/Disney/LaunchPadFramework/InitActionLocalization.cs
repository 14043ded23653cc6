// Stand-in for the framework's localization init action: loads the table and registers the LocalizationManager.
using System.Collections;
using System.Collections.Generic;
using Disney.MobileNetwork;
using Newtonsoft.Json;
using UnityEngine;

namespace Disney.LaunchPadFramework
{
    public class InitActionLocalization : InitAction
    {
        /// <summary>
        /// The table is src/Resources/Localization.json, a flat JSON object of tag to text.
        /// </summary>
        public override IEnumerator Perform()
        {
            string json = Resources.Load<TextAsset>("Localization").text;
            Service.Set<LocalizationManager>(new LocalizationManager(JsonConvert.DeserializeObject<Dictionary<string, string>>(json)));
            yield break;
        }
    }
}
