using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace GalberioLibs
{
    /// <summary>
    /// Device helpers: Android TV detection, local notifications through the game's Android plugin,
    /// the network state, the device locale and the iOS version.
    /// </summary>
    public static class Util
    {
        private const string PluginClass = "com.galberio.libs.Util";

        public static bool DetectAndroidTV()
        {
            return Application.platform == RuntimePlatform.Android && SystemInfo.deviceType == DeviceType.Console;
        }

        /// <summary>
        /// Schedules a local notification delaySeconds from now; the plugin takes the colour as an ARGB int.
        /// </summary>
        public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 color)
        {
            int argb = (color.a << 24) | (color.r << 16) | (color.g << 8) | color.b;
            new AndroidJavaClass(PluginClass).CallStatic("SendNotification", id, delaySeconds, title, message, argb);
        }

        public static void CancelNotification(int id)
        {
            new AndroidJavaClass(PluginClass).CallStatic("CancelNotification", id);
        }

        public static bool CheckNetwork()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        /// <summary>
        /// The device locale as "ll_CC" (e.g. "ko_KR"); empty for the invariant culture.
        /// </summary>
        public static string GetCurrentLocale()
        {
            return CultureInfo.CurrentCulture.Name.Replace('-', '_');
        }

        public static float iOSVersion
        {
            get
            {
                if (Application.platform != RuntimePlatform.IPhonePlayer)
                    return 0f;

                // e.g. "iPhone OS 8.4" or "iOS 12.1.2"
                Match version = Regex.Match(SystemInfo.operatingSystem, @"\d+(\.\d+)?");
                return version.Success ? float.Parse(version.Value, CultureInfo.InvariantCulture) : 0f;
            }
        }
    }
}
