// Stand-in for Unity's Animation and AnimationClip (UnityEngine): nothing moves; Play makes isPlaying true for the clip's length in scaled time.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private bool _playing;
        private float _endTime;

        public AnimationClip clip { get; set; }

        public bool isPlaying => _playing && Time.time < _endTime;

        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            _playing = true;
            _endTime = Time.time + clip.length;
            return true;
        }

        public void Stop()
        {
            _playing = false;
        }

        private void OnDisable()
        {
            _playing = false;
        }
    }

    public sealed class AnimationClip : Object
    {
        // Settable here (not in Unity, where the curves decide it) so the host gives its placeholder clips a length;
        // a clip the host leaves alone lasts one second.
        public float length { get; set; } = 1f;

        // Would pose `go` as at `time`: nothing is posed here.
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }
}
