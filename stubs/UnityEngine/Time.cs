// Stand-in for Unity's UnityEngine.Time: set by the host's frame loop (Engine.Step).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
