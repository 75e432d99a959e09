// Stands in for Unity's UnityEngine.AudioSource: keeps the playing state, makes no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get { return playing; } }

        public void Play() { playing = clip != null; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}
