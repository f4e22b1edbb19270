// Stand-in for Unity's UnityEngine.Screen and QualitySettings: the size of the (unseen) window in
// pixels, which the host may set, and the settings that the scripts write.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
