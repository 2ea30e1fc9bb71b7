// Stand-in for Unity's AudioSource, AudioClip and AudioListener (UnityEngine): no sound is made; they keep clip, volume and whether one plays.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private AudioClip _clip;
        private float _volume = 1f;
        private bool _isPlaying;

        public AudioClip clip
        {
            get { return _clip; }
            set { _clip = value; }
        }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get { return _isPlaying; }
        }

        public void Play()
        {
            _isPlaying = _clip != null;
        }

        public void Stop()
        {
            _isPlaying = false;
        }

        // A one-shot plays over the source's clip without changing it.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }

        private void OnDisable()
        {
            _isPlaying = false;
        }
    }

    public sealed class AudioClip : Object
    {
        // Not in Unity (which uses AudioClip.Create): a silent clip for the host's placeholders.
        public AudioClip()
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        private static float _volume = 1f;

        public static float volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        internal static void Reset()
        {
            _volume = 1f;
        }
    }
}
