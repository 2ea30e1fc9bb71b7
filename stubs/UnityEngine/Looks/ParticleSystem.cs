// Stand-in for Unity's ParticleSystem (UnityEngine): emits nothing; keeps whether it plays.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private bool _isPlaying;

        public bool isPlaying
        {
            get { return _isPlaying; }
        }

        public void Play()
        {
            _isPlaying = true;
        }

        public void Stop()
        {
            _isPlaying = false;
        }
    }
}
