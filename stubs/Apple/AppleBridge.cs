// Stand-in for the native iOS bridge: opening the Wi-Fi settings is only logged and counted.
using UnityEngine;

namespace Apple
{
    public static class AppleBridge
    {
        public static int WifiSettingsOpened { get; private set; }

        public static void GotoWifiSettings()
        {
            WifiSettingsOpened++;
            Debug.Log("Would open the Wi-Fi settings");
        }
    }
}
