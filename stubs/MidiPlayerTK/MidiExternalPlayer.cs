// Stand-in for MidiPlayerTK's MidiExternalPlayer: keeps the bytes it was given and whether it is
// playing. No sound is made.
using UnityEngine;

namespace MidiPlayerTK {
    public class MidiExternalPlayer : MonoBehaviour {
        /// <summary>The MIDI file bytes of the last MPTK_Play call (host-facing).</summary>
        public byte[] MidiBytes { get; private set; }

        public bool MPTK_IsPlaying { get; private set; }

        public void MPTK_Play(byte[] data) {
            MidiBytes = data;
            MPTK_IsPlaying = true;
        }

        public void MPTK_Stop() {
            MPTK_IsPlaying = false;
        }
    }
}
