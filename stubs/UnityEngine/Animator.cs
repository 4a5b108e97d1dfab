// Stand-in for Unity's Animator: no animation runs; the state asked for and the speed are kept.
namespace UnityEngine {
    public class Animator : Behaviour {
        public float speed = 1f;

        // Host-facing: the state name given to the last Play.
        public string playedState { get; private set; }

        public void Play(string stateName) {
            playedState = stateName;
        }
    }
}
