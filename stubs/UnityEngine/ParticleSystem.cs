// Stand-in for Unity's ParticleSystem: no particles move or draw. Play/Stop keep isPlaying,
// Emit keeps the emitted particles' parameters (up to maxParticles) for the host to read.
using System.Collections.Generic;

namespace UnityEngine {
    public class ParticleSystem : Component {
        public struct EmitParams {
            public Vector3 position { get; set; }
            public float startSize { get; set; }
        }

        public int maxParticles = 1000;
        public Color startColor = Color.white;

        public bool isPlaying { get; private set; }

        // Host-facing: the particles emitted so far (Unity would let them die over their lifetime).
        public List<EmitParams> emitted = new List<EmitParams>();

        public int particleCount => emitted.Count;

        public void Play() {
            isPlaying = true;
        }

        public void Stop() {
            isPlaying = false;
        }

        public void Emit(EmitParams emitParams, int count) {
            for (int i = 0; i < count && emitted.Count < maxParticles; i++) {
                emitted.Add(emitParams);
            }
        }
    }
}
