// Stand-in for Unity's UnityEngine.AudioSource: plain; it keeps its volume and makes no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
    }
}
