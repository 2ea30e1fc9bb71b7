// Stand-in for Unity's AudioSource, AudioClip and AudioListener (UnityEngine): no sound is made; they keep clip and volume.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        // A one-shot plays over the source's clip without changing it.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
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
        public static float volume { get; set; } = 1f;

        internal static void Reset()
        {
            volume = 1f;
        }
    }
}
