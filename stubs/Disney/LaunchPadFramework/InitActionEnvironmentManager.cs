// Stand-in for the framework's environment init action: fills EnvironmentManager from the device.
using System.Collections;
using Disney.MobileNetwork;
using UnityEngine;

namespace Disney.LaunchPadFramework
{
    public class InitActionEnvironmentManager : InitAction
    {
        public override IEnumerator Perform()
        {
            EnvironmentManager.DeviceModel = SystemInfo.deviceModel;
            Logger.LogInfo(this, "Device model: " + EnvironmentManager.DeviceModel);
            yield break;
        }
    }
}
