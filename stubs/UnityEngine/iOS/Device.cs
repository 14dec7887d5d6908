// Stand-in for UnityEngine.iOS.Device: the OS version an iPhone tells (from Application.operatingSystem
// "iOS 17.0"); empty on other platforms.
namespace UnityEngine.iOS
{
    public static class Device
    {
        public static string systemVersion =>
            Application.platform == RuntimePlatform.IPhonePlayer ? Application.operatingSystem.Replace("iOS ", "") : string.Empty;
    }
}
