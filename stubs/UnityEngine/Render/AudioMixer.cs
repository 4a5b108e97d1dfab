// Stand-in for UnityEngine.Audio: AudioMixer keeps the exposed parameters set on it and the
// snapshot last transitioned to. No audio is mixed.
using System.Collections.Generic;

namespace UnityEngine.Audio {
    public class AudioMixer : Object {
        readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        // Host-facing: the snapshot whose TransitionTo was called last.
        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        public bool SetFloat(string name, float value) {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) {
            return _values.TryGetValue(name, out value);
        }
    }

    public class AudioMixerSnapshot : Object {
        public AudioMixer audioMixer { get; }

        public AudioMixerSnapshot() { }

        public AudioMixerSnapshot(AudioMixer mixer, string name) {
            audioMixer = mixer;
            this.name = name;
        }

        // Host-facing: the time given to the last TransitionTo.
        public float lastTransitionTime { get; private set; }

        public void TransitionTo(float timeToReach) {
            lastTransitionTime = timeToReach;
            if (audioMixer != null) audioMixer.currentSnapshot = this;
        }
    }
}
