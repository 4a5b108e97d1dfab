// Stand-in for UnityEngine.Audio: AudioMixer keeps the exposed parameters set on it. No audio is
// mixed, and a snapshot transition changes nothing.
using System.Collections.Generic;

namespace UnityEngine.Audio {
    public class AudioMixer : Object {
        readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) {
            return _values.TryGetValue(name, out value);
        }
    }

    public class AudioMixerSnapshot : Object {
        public void TransitionTo(float timeToReach) {
        }
    }
}
