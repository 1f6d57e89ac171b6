// Stands in for the Unity engine: Application, Screen, SystemInfo and Handheld.
// The host and the tests set what the device reports (Engine.Reset restores the defaults):
//   Application.internetReachability, Application.isEditor, Screen.width/height/dpi,
//   SystemInfo.supportsImageEffects are settable; Application.SetPause(paused) sends
//   OnApplicationPause(paused) to every active behaviour, as the phone does when the app goes away.
//   Handheld.vibrations counts the Vibrate calls since the last reset.
namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get; set; }
        public static int targetFrameRate { get; set; }

        public static void SetPause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            isEditor = false;
            targetFrameRate = -1;
            Screen.width = 720;
            Screen.height = 1280;
            Screen.dpi = 320;
            SystemInfo.supportsImageEffects = true;
            Handheld.vibrations = 0;
        }

        static Application() { Reset(); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static float dpi { get; set; } = 320;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get; set; } = true;
    }

    public static class Handheld
    {
        public static int vibrations { get; set; }
        public static void Vibrate() { vibrations++; }
    }
}
