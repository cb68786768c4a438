// Stands in for Unity's AudioSource and AudioClip: no sound device; playing state is kept and logged.
namespace UnityEngine
{
    /// <summary>
    /// A sound asset (Resources makes one for each .wav).
    /// </summary>
    public sealed class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    /// <summary>
    /// Plays its clip on no device: Play/Stop set isPlaying and log a line.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Log("Play", clip); }

        public void Stop() { isPlaying = false; Log("Stop", clip); }

        void Log(string what, AudioClip c) => Debug.Log("AudioSource " + name + " " + what + " " + (c != null ? c.name : "null"));
    }
}
