// Stand-in for Unity's UnityEngine.Screen and QualitySettings: the size of the (unseen) window in
// pixels, and the settings that the scripts write.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
