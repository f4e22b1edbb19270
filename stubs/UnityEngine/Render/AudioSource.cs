// Stand-in for Unity's UnityEngine.AudioSource: plain; it keeps its clip, volume and play state, and
// makes no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
