// Stand-in for InControl's InControlInputModule: a component holding the actions the UI navigates with.
using UnityEngine;

namespace InControl {
    public class InControlInputModule : MonoBehaviour {
        public PlayerAction SubmitAction { get; set; }
        public PlayerAction CancelAction { get; set; }
        public PlayerTwoAxisAction MoveAction { get; set; }
    }
}
