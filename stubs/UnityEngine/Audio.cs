// Stand-in for Unity's AudioSource and AudioClip: no sound is made, the state the scripts
// read back (clip, volume, pitch, loop, isPlaying) is kept.
namespace UnityEngine {
    public class AudioClip : Object {
        // Unity reads the length from the sound data; a blank clip has 0 unless the host sets it.
        public float length { get; set; }
    }

    public class AudioSource : Behaviour {
        float _volume = 1f;
        bool _playing;
        float _startTime;

        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;

        public float volume {
            get => _volume;
            set => _volume = Mathf.Clamp01(value);
        }

        // A non-looping clip with a length stops by itself once that much game time has passed.
        public bool isPlaying {
            get {
                if (!_playing) return false;
                if (loop || clip == null || clip.length <= 0f || pitch == 0f) return true;
                return Time.time - _startTime < clip.length / Mathf.Abs(pitch);
            }
        }

        // Host-facing: the clip given to the last Play, and how many times Play was called.
        public AudioClip lastPlayedClip { get; private set; }
        public int playCount { get; private set; }

        public void Play() {
            _playing = true;
            _startTime = Time.time;
            lastPlayedClip = clip;
            playCount++;
        }

        public void Stop() {
            _playing = false;
        }
    }
}
